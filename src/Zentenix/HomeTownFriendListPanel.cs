/*
 * Shows the followed-town list as pages of 25 rows inside a scroll view, with sort, paging,
 * search, back and bulk-ticket buttons. A HomeTownCue carries a FriendListData into
 * OnReceivedCue_FinishRequestGetFollowTownList, which stores it, syncs the invitation card count
 * into ApplicationModel, rebuilds the current page through SetListItems, then calls Open on first
 * display or Play otherwise. SetListItems destroys the old rows, makes one prefab row per entry
 * and hands them to SetupListAnimation, which lays them out and tweens up to four of them in from
 * below. Clicking a row posts the chosen team id with its event flag and fades the panel out.
 * FriendListData turns two server responses into a sorted list, a per-team event map and a page
 * count.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// ホームタウン：フレンドリスト画面
	/// </summary>
	public class	HomeTownFriendListPanel	: UIElement, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>, ICueReceiver<OwnerInformationCue>
	{
		//=========================
		// 画面状態
		//=========================
		public enum	PanelType
		{
			FromHomeTown,			// ホームタウンから見た
			FromTrainingCamp,		// 特訓キャンプから見た
		}

		//=========================
		// public 変数 
		//=========================
		/// <summary> 1ページのアイテム数 </summary>
		public const	int	OnePageItemCount	= 25;

		/// <summary> 1画面に表示するアイテム数 </summary>
		private const	int		ItemViewCount			= 4;
		/// <summary> リストアニメーション開始までの遅延 </summary>
		private const	float	ListStartAnimationDelay	= 0f;
		/// <summary> リストアニメーションの項目ごとの遅延 </summary>
		private const	float	ListAnimationDelay		= 0.1f;
		/// <summary> リスト項目の高さ </summary>
		private const	int		ListItemHeight			= 112;

		//=========================
		// インスペクタ参照変数
		//=========================
		/// <summary> ソートボタン </summary>
        public	UIButtonCustom	SortButton;
		/// <summary> 戻るボタン </summary>
		public	UIButtonCustom	BackButton;
		/// <summary> 前へボタン </summary>
		public	UIButtonCustom	PrevButton;
		/// <summary> 次へボタン </summary>
		public	UIButtonCustom	NextButton;
		/// <summary> 検索ボタン </summary>
		public	UIButtonCustom	SearchButton;
		/// <summary> 一括チケット取得ボタン </summary>
		public	UIButtonCustom	GetAllButton;
		/// <summary> ページボタン親 </summary>
		public  GameObject PageButtonParent;
		/// <summary> 1つのリスト項目プレハブ </summary>
		public	GameObject	ListItem;
		/// <summary> リストを入れるとこ </summary>
		public	UIScrollView	ListItemAddPlace;
		/// <summary> 誰もフォローしていないゲームオブジェクト </summary>
		public	GameObject			NoFollowParent;
		/// <summary> フォローしている時のゲームオブジェクト </summary>
		public	GameObject			FollowParent;
		/// <summary> ページ数表示ラベル </summary>
		public  UILabel LabelPageNum;
		/// <summary>
		/// Shows the follow count, built from FRIEND_FOLLOW_LIST_TITLE after SetListItems fills the
		/// follow number and follow maximum wildcards.
		/// </summary>
		public  UILabel LabelFollowNum;

		//==============
		// private 変数
		//==============
		/// <summary> ホームタウンからのキュー受信テーブル </summary>
		Cue.CallBackTable<HomeTownCue> callBackTableHT;
		/// <summary> ホームタウンUIからのキュー受信テーブル </summary>
		Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
		/// <summary> オーナー情報パネルからのキュー受信テーブル </summary>
		Cue.CallBackTable<OwnerInformationCue> callBackTableOwnerInfo;

		/// <summary>
		/// Row components of the page on screen, rebuilt by every SetListItems call and searched by
		/// team id when a ticket claim succeeds.
		/// </summary>
		List<HomeTownFriendFollowListValue> currentValueList;
		/// <summary> 現在のページ数 </summary>
		int			currentPageIndex	= 1;
		/// <summary> フレンドリストデータ </summary>
		FriendListData		friendListData;
		/// <summary> 現在のソート設定 </summary>
		FollowListDrumrollWindow.SortCondition	currentSortCondition;
		/// <summary> リストアニメーション終了までの時間 </summary>
		float		delayTime	= 0;

		/// <summary>
		/// Registers for the HomeTown and HomeTownUI streams, wires the buttons and resets the
		/// page, sort and data state to an empty first page.
		/// </summary>
		private	void			Start()
		{
			// キュー受信設定
			AddCueReceiver(Cue.Stream.HomeTown, this);
			AddCueReceiver(Cue.Stream.HomeTownUI, this);		// 自分の流すキュー受け取る

			// UIボタンイベント登録
			UIButton[] btns = new UIButton[] { SortButton, BackButton, PrevButton, NextButton, SearchButton };
			// All five buttons share one OnClick handler, which tells them apart through
			// UIButton.current.
			UIButtonDelegater.DelegateAddAll(OnClick, btns);

			// データ初期化
			friendListData				= new	FriendListData();
			currentPageIndex			= 1;
			currentSortCondition		= FollowListDrumrollWindow.SortCondition.NONE;
			currentValueList			= new List<HomeTownFriendFollowListValue>();

			// GetAllButton is wired on its own to OnGetAll, so OnClick never sees it.
			EventDelegate.Add(GetAllButton.onClick, OnGetAll);

		}
		/// <summary>
		/// Removes this panel as a cue receiver so cue dispatch stops calling its handlers once it
		/// is destroyed.
		/// </summary>
		public override void	OnDestroy()
		{
			base.OnDestroy();
			RemoveCueReceiver(this);
			ListItem = null;
		}

		/// <summary>
		/// キュー受信：HomeTownCue
		/// </summary>
		public void OnReceivedCue(HomeTownCue cue)
		{
			// The table is built on the first cue and reused afterwards; its handler runs as a
			// coroutine because the list rebuild spans frames.
			if (callBackTableHT == null)
			{
				callBackTableHT = new Cue.CallBackTable<HomeTownCue>
				{
					{
						HomeTownCue.Id.FinishRequestGetFollowTownList,
						(x) => StartCoroutine(OnReceivedCue_FinishRequestGetFollowTownList(x))
					},
				};
			}
			callBackTableHT.Execute(cue);
		}

		/// <summary>
		/// キュー受信：HomeTownUICue
		/// </summary>
		public void OnReceivedCue(HomeTownUICue cue)
		{
			if (callBackTableHTUI == null)
			{
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>
				{
					{
						HomeTownUICue.Id.PlayFriendListPanel,
						(x) =>
						{
							// The scale is set back to one before the fade-in. Input stays blocked
							// until the ChangeAlpha callback, about 0.9 seconds later (a 0.4
							// second tween plus a 0.5 second wait).
							gameObject.transform.localScale = new Vector3 (1, 1, 1);
							Basic.AllowInput = false;
							StartCoroutine (ChangeAlpha (gameObject, true, () => {Basic.AllowInput = true;}));
						}
					},
					{
						HomeTownUICue.Id.SuccessGetInvitationTicket,
						(x) =>
						{
							// The cue parameter is the claimed team id as a long; if that team is
							// not on the current page no row is found and only the button state is
							// updated.
							HomeTownFriendFollowListValue hfflv = currentValueList.Find (y => y.TeamId == (long)x.parameter);
							if (hfflv != null)
							{
								hfflv.SuccessGetInvitationTicket ();
							}
							// Bulk claiming stays enabled only while the model still holds at
							// least one invitation card.
							GetAllButton.isEnabled = MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.invitationCard > 0;
						}

					},
				};
			}
			callBackTableHTUI.Execute(cue);
		}

		/// <summary>
		/// キュー受け取り：OwnerInformationCue
		/// </summary>
		public void OnReceivedCue(OwnerInformationCue cue)
		{
			if (callBackTableOwnerInfo == null)
			{
				// Closing the owner information panel brings back the home town UI music, unless a
				// training camp worker is present.
				callBackTableOwnerInfo = new Cue.CallBackTable<OwnerInformationCue>
				{
					{
						OwnerInformationCue.Id.Close,
						(x) => SwitchBgm()
					},
				};
			}
			callBackTableOwnerInfo.Execute(cue);
		}

        #region Events

		/// <summary>
		/// 一括ビンゴカード取得
		/// </summary>
		private void OnGetAll()
		{
			SeHandler.Play(SystemSeID.Click);
			StartCoroutine(CoGetAllTrainerTicket());
		}

		/// <summary>
		/// 一括ビンゴカード取得
		/// </summary>
		private IEnumerator CoGetAllTrainerTicket()
		{
			// isAborted and gotTicketNum are set inside the response callback and read only after
			// the request has been yielded on.
			bool	isAborted		= false;
			int		gotTicketNum	= 0;
			GetAllTrainerTicket service = new GetAllTrainerTicket();
			service.onReceiveResponse	+= (res) =>
			{
				GetAllTrainerTicket.Response r = res.responseObject as GetAllTrainerTicket.Response;
				if (r.status == 0)
				{
					gotTicketNum	= r.invitationCardNum;
					isAborted		= false;
				}
				else
				{
					// エラーハンドリング
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)r.status);
					// A nonzero status shows the error dialog and ends the coroutine before any
					// result dialog.
					isAborted		= true;
				}
			};
			yield return ProtocolManager.Request(service, -1f);
			if (isAborted)
			{
				yield break;
			}

			// ダイアログ表示とフォローリスト更新
			string						title			= GetText(TextId.INVATION_CARD_RECEIVE_TOP);
			// The wildcard puts the count returned by the server into the result message.
			Dictionary<TextWildCard, string>	wc	= new Dictionary<TextWildCard, string>(){{ TextWildCard.INVITATION_CARD_ADDED, gotTicketNum.ToString() }};
			string						message			= GetText(TextId.INVATION_CARD_RECEIVE, wc);
			string						buttonStr		= GetText(TextId.INVATION_CARD_RECEIVE_CLOSE);
			// Closing the result dialog posts RequestGetFollowTownList so the list is requested
			// again with the new ticket counts.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
				title,
				message,
				buttonStr,
				delegate(SystemDialogManager.Button button)
				{
					// フォローリストの更新
					PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetFollowTownList).With(false));
				},
				false,
				false);
		}

		/// <summary>
		/// フレンドホームタウンへ
		/// </summary>
		void	OnClickGoToHomeTown(FollowInfo info)
		{
			// The event flag comes from the stored list data, so it is false for any team not in
			// followEventDic.
			bool eventFlg = friendListData.IsOccurrenceEvent(info.team_id);
			PostData postData = new PostData(info.team_id, eventFlg);
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectFollowTownUser).With(postData));
			// Input is guarded for the whole fade-out and released by the ChangeAlpha callback.
			WindowManager.InputGuard(true);
			StartCoroutine (ChangeAlpha (gameObject, false, () => {WindowManager.InputGuard(false);}));
		}

		private	void	UIEOpenFinished()
		{
			// Releases the input guard that SetListItems raises, once opening has finished.
			WindowManager.InputGuard(false);
		}
		private	void	UIEPlayFinished()
		{
			// Releases input after the list play animation, which paging, sorting and refreshes
			// trigger through Play.
			OnAllowInput();
			WindowManager.InputGuard(false);
		}
		/// <summary>
		/// Clears the rows and resets page and sort, so the next display starts on page 1 with no
		/// sort condition.
		/// </summary>
		private	void	UIECloseFinished()
		{
			ListItemAddPlace.ResetPosition();
			ListItemAddPlace.gameObject.DestroyChildren();
			currentPageIndex			= 1;
			currentSortCondition		= FollowListDrumrollWindow.SortCondition.NONE;
			
			// 特訓キャンプはスケジュールで管理
			UnifiedUrl.Id sceneId			= SceneManager.FindWorker<EventTrainingCampSceneWorker>() ? UnifiedUrl.Id.INVALID : UnifiedUrl.Id.HOMETOWN_FRIEND_LIST;
			TopBarSceneWorker tbsw			= SceneManager.FindWorker<TopBarSceneWorker>();
			if (tbsw != null)
			{
				if (sceneId == UnifiedUrl.Id.INVALID)
				{
					tbsw.HelpButton.Push(UnifiedUrl.Id.INVALID);
				}
				else
				{
					tbsw.HelpButton.SetSceneId(sceneId);
				}
			}
		}
		
		/// <summary>
		/// ボタンクリックイベント
		/// </summary>
		private	void	OnClick()
		{
			if(UIButton.current == SortButton)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
				// The sort window gets OnSorted as its callback together with the current
				// condition.
				FollowListDrumrollWindow.PostSetting	ps	= new FollowListDrumrollWindow.PostSetting(OnSorted, currentSortCondition);
				PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.OpenFriendFollowListSortWindow).With(ps));
			}
			else if(UIButton.current == BackButton)
			{
				SeHandler.Instance.Play(SystemSeID.Back);
				// These cues undo the popup draw mode and disabled zoom set when the list arrived,
				// and the follow list is handed back before the panel closes.
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(true));
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseFriendListPanel).With(friendListData.followList));
				Close();
			}
			else if(UIButton.current == PrevButton)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
				// Prev does nothing on page 1 and Next does nothing on the last page; with 60
				// follows MaxPageNum is 3, so Next stops at page 3.
				if (currentPageIndex - 1 < 1)	return;
				currentPageIndex--;
				StartCoroutine(SetListItems(currentPageIndex, () => Play()));
			}
			else if(UIButton.current == NextButton)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
				if (currentPageIndex + 1 > friendListData.MaxPageNum)	return;
				currentPageIndex++;
				StartCoroutine(SetListItems(currentPageIndex, () => Play()));
			}
			else if(UIButton.current == SearchButton)
			{
				SeHandler.Instance.Play(SystemSeID.Click);
				// The Friend scene opens on its search panel; OnFinishedSearch runs when that
				// search ends.
				FriendSceneWorker.currentSetting	= new FriendSceneWorker.Setting(FriendSceneWorker.StartPanel.Search, OnFinishedSearch); // 検索終了時のコールバック設定
				SceneManager	 .AddScene(ScenePattern.Friend);
			}
		}

		#endregion

		/// <summary>
		/// ソート終了時コールバック
		/// </summary>
		private void	OnSorted(FollowListDrumrollWindow.SortCondition condition)
		{
			// The sorted result is copied into a new list and the current page is rebuilt, so the
			// page number is kept across sorts.
			currentSortCondition		= condition;
			List<FollowInfo>	fl		= FollowListDrumrollWindow.SortList(friendListData.followList, currentSortCondition);
			friendListData.followList	= new List<FollowInfo>(fl);
			StartCoroutine(SetListItems(currentPageIndex, () => Play()));
		}

		private void	OnFinishedSearch()
		{
			SwitchBgm();
			// The list is requested again so follows changed during the search appear.
			PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetFollowTownList).With(false));
		}

		private IEnumerator	OnReceivedCue_FinishRequestGetFollowTownList(HomeTownCue cue)
		{
			// A cue without a parameter leaves the panel untouched.
			if (cue.parameter == null)
			{
				yield break;
			}
			
			// While the list is shown the town is drawn in popup mode with zoom off; the Back
			// button restores both.
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.DisplayPopup));
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));
			friendListData					= (FriendListData)cue.parameter;

			// フォローインビテーションカードの数をここでクライアント側で集計してHUDに反映
			if (friendListData != null)
			{
				// The card count is the sum of each followed town's invitationCard and is written
				// to the model only when it differs.
				int invitationCardNum = friendListData.GetTotalInvitationCard();
				if (invitationCardNum != MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.invitationCard)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.invitationCard = invitationCardNum;
				}
			}

			// ここでのみ初期化
			if (friendListData.isOpenAnimation)
			{
				currentPageIndex			= 1;
			}
			
			// The rebuild is awaited so the button state and the Open or Play call happen after
			// the rows exist.
			yield return StartCoroutine(SetListItems(currentPageIndex));

			GetAllButton.isEnabled = MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.invitationCard > 0;
			// The first display plays the open sound and Open; every other refresh plays the list
			// animation.
			if (friendListData.isOpenAnimation)
			{
				SeHandler.Instance.Play(SystemSeID.Open);
				Open();
				yield break;
			}
		
			Play();
		}

		/// <summary>
		/// フォローリスト表示
		/// </summary>
		IEnumerator	SetListItems(int pageNum, Action action = null)
		{
			// The guard raised here is not lowered in this method; UIEOpenFinished or
			// UIEPlayFinished lower it.
			WindowManager.InputGuard(true);
			ListItemAddPlace.gameObject.DestroyChildren();
			ListItemAddPlace.ResetPosition();
			
			yield return null;
			// With no data the empty-state group is shown, the list group hidden and the callback
			// still runs.
			if (friendListData == null)
			{
				// 一人もフォローしていない場合
				NGUITools.SetActive(NoFollowParent, true);
				NGUITools.SetActive(FollowParent, false);
				NGUITools.SetActive(SortButton.gameObject, false);
				if (action != null)
				{
					action();
				}
				yield break;
			}
			
			// フォローゼロ件かどうかチェック
			bool	noFollow	= (friendListData.followList.Count == 0);
			NGUITools.SetActive(NoFollowParent, noFollow);
			NGUITools.SetActive(FollowParent, !noFollow);
			// The sort button is hidden on every path through this method.
			NGUITools.SetActive(SortButton.gameObject, false);
			
			var TopBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if(noFollow)
			{
				// フォローが０件の場合はTIPSを切り替える
				if (TopBarSceneWorker != null)
				{
					TopBarSceneWorker.HelpButton.SetSceneId(UnifiedUrl.Id.HT_FRIEND_NO_FOLLOW);
				}
			}
			else
			{
				if(TopBarSceneWorker != null)
				{
					TopBarSceneWorker.HelpButton.SetSceneId(UnifiedUrl.Id.HT_FRIEND_FOLLOW);
				}
			}
			
			// Event flags are read only when the event list has one entry per follow, the same
			// condition under which followEventDic is filled; otherwise every row gets false.
			bool	eventExit = friendListData.eventList.Count == friendListData.followList.Count;

			UIScrollView			scroll	= ListItemAddPlace;
			List<GameObject> animGoList	= new List<GameObject>();
			int						count	= 0;
			currentValueList				= new List<HomeTownFriendFollowListValue>();

			// フォローリスト内容生成
			foreach (FollowInfo info in friendListData.GetFollowList(pageNum))
			{
				// A row without the list value component is destroyed and skipped, so it is
				// neither animated nor tracked.
				GameObject				go	= AddChild(scroll.gameObject , ListItem);
				HomeTownFriendFollowListValue	val	= go.GetComponent<HomeTownFriendFollowListValue>();
				if (val == null)
				{
					Destroy(go);
					continue;
				}
				
				animGoList.Add(go);

				// ここでフォローしているユーザごとにイベント発生状況をチェックする
				bool occurrenceEvent = false;
				if (eventExit)
				{
					// イベント情報があれば確認する
					occurrenceEvent = friendListData.IsOccurrenceEvent(info.team_id);
				}

				val.ValueSet(info, occurrenceEvent, 0);
				val.ClickAction = OnClickGoToHomeTown;
				currentValueList.Add(val);
			}

			scroll.ResetPosition();

            UpdateDisableCollider();

			// ページ番号更新
			NGUITools.SetActive(PageButtonParent, friendListData.MaxPageNum > 1);
			// Displays, for example, 2 then the slash text then 3 for the second of three pages.
			LabelPageNum.text = currentPageIndex + GetText(TextId.COMM_SLASH) + friendListData.MaxPageNum;
			
			// フォロー数の表示
			SetWildCard(TextWildCard.FRIEND_FOLLOW_NUM, friendListData.followNum.ToString());
			SetWildCard(TextWildCard.FRIEND_FOLLOW_MAX_NUM, friendListData.followMaxNum.ToString());
			LabelFollowNum.text = GetText(TextId.FRIEND_FOLLOW_LIST_TITLE);
			
			// With a single page both buttons are disabled, and the page button group is hidden as
			// well.
			PrevButton.isEnabled	= currentPageIndex != 1;
			NextButton.isEnabled	= currentPageIndex != friendListData.MaxPageNum;

			// These literals equal ListItemHeight, ItemViewCount, ListStartAnimationDelay and
			// ListAnimationDelay.
			SetupListAnimation(
				scroll,
				animGoList,
				112,
				4,
				0,
				0.1f
			);

			if (action != null)
			{
				action();
			}
		}

		/// <summary>
		/// Rows are stacked downward at minus itemHeight times their index, so with a height of 112
		/// the row at index 3 rests at y -336. The first min(count, itemCountInPage) rows start at
		/// minus the panel height and tween into their slots with delay startDelay +
		/// incrementalDelay × index; the other rows lose their tween and are placed directly.
		/// </summary>
		void	SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
		{
			scrollView.GetComponent<UIScrollContent>().SortSimple();

			for (int i = 0; i < itemList.Count; i++)
			{
				GameObject go = itemList[i].gameObject;
				go.transform.localPosition = new Vector3(0.0f, -itemHeight * i, 0.0f);
			}

			scrollView.ResetPosition();

			// アニメーションコンポーネントを付けていない要素もあるので端っこについているTweenを参照して登場タイミングを計る
			TweenPosition lastTweenPosition = null;
			
			int pageItemCount	= Math.Min(itemList.Count, itemCountInPage);
			// delayTime is 0.1 plus the delay of the last tweened row; with four rows that is 0.1
			// + 0.3 = 0.4.
			delayTime			= 0.1f;

			float itemPosY = -scrollView.panel.height;
			for (int i = 0; i < pageItemCount; i++)
			{
				GameObject go = itemList[i].gameObject;

				TweenPosition tweenPosition	= go.GetComponent< TweenPosition >();
				tweenPosition.from = new Vector3(0.0f, itemPosY, 0.0f);
				tweenPosition.to = new Vector3(0.0f, -itemHeight * i, 0.0f);
				tweenPosition.delay = startDelay + incrementalDelay * i;
				go.transform.localPosition = new Vector3(0.0f, itemPosY, 0.0f);

				lastTweenPosition			= tweenPosition;
			}

			for (int i = pageItemCount; i < itemList.Count; i++)							
			{
				GameObject go = itemList[i];

				Destroy(go.GetComponent<TweenPosition>());
				go.transform.localPosition	= new Vector3(0.0f, -itemHeight * i, 0.0f);
			}

			// When the last row lands, the scrollbars and scroll position are updated to match the
			// final layout; with no rows no handler is set.
			if (lastTweenPosition != null) 
			{
				delayTime += lastTweenPosition.delay;
				lastTweenPosition.SetOnFinished(
					delegate()
					{
						scrollView.UpdateScrollbars();
						scrollView.ResetPosition();
					});
			}
		}

		/// <summary>
		///	パネルのアルファアニメーション再生
		/// </summary>
		public	static	IEnumerator		ChangeAlpha(GameObject target, bool isReturn = true, Action action = null)
		{
			// The alpha tweens over 0.4 seconds to 1 when isReturn is true and to 0 otherwise; the
			// one-shot onFinished handler ends the wait, then another 0.5 seconds pass before the
			// callback.
			float	durationAlpha	= 0.4F;
			float	toAlpha			= (isReturn) ? 1F : 0F;
			TweenAlpha		ta		= TweenAlpha.Begin(target, durationAlpha, toAlpha);
			bool			isFinished	= false;
			EventDelegate.Add(ta.onFinished, () => { isFinished	= true; }, true);
			while(!isFinished)
			{
				yield return null;
			}

			yield return new WaitForSeconds(0.5f);
			if (action != null)
			{
				action();
			}
		}

		/// <summary>
		/// 設定したシーンによって切り替える
		/// </summary>
		private void	SwitchBgm()
		{
			// 特訓キャンプならここの画面ではBGM切り替え処理を実行しない
			EventTrainingCampSceneWorker	etc	= SceneManager.FindWorker<EventTrainingCampSceneWorker>();
			// On the training camp screen the music is left as it is.
			if (etc)
			{
				return;
			}

			MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(ScenePattern.HomeTown_UI);
		}

		#region Nested Types

		/// <summary>
		/// フレンドリスト用の表示情報
		/// </summary>
		public class FriendListData
		{
			/// <summary> 基礎情報の表示用 </summary>
			public int										followNum	= 0;
			/// <summary> 基礎情報の表示用 </summary>
			public int										followMaxNum	= 0;
			/// <summary> 基礎情報の表示用 </summary>
			public int										followerNum	= 0;
			/// <summary> 基礎情報の表示用 </summary>
			public int										followerMaxNum	= 0;
			/// <summary>
			/// フォローリスト
			/// </summary>
			public List<FollowInfo>							followList	= new List<FollowInfo>();

			/// <summary>
			/// どのフォローユーザーが特訓キャンプにイベントを発生させたかを確認するためのリスト
			/// </summary>
			public List<int>								eventList	= new List<int>();

			/// <summary>
			/// フォローしているユーザーのteamId、その人がイベントを発生させていたら1、させていない場合は0
			/// フォロー人数 == eventListの要素数が合致しない場合はイベント情報が取れてないので機能ロックしてる
			/// </summary>
			public Dictionary<long, int> 					followEventDic	= new Dictionary<long, int>();

			/// <summary> 最大ページ数 </summary>
			public int										MaxPageNum	= 1;
			/// <summary>
			/// フレンドリストを開いた時の演出をさせるかどうか
			/// フレンドリストを開いた後にワールドを動かしたりする場合はさせない
			/// </summary>
			public bool										isOpenAnimation = true;

			//	チームID。基本ゼロが入ってくる。必要になったら動く
			public long										team_info_id	= 0;

			/// <summary>
			/// Leaves all defaults: empty lists, zero counts and one page.
			/// </summary>
			public					FriendListData()
			{
			}
			
			/// <summary>
			/// Either response may be null, and its part of the fields then keeps the defaults.
			/// </summary>
			public			FriendListData(FollowGetInfo.Response followGetInfo, GetFollowTownList.Response followGetList, bool isOpenAnim = true)
			{
				isOpenAnimation = isOpenAnim;
				
				if (followGetInfo != null)
				{
					followNum		= followGetInfo.follow_num;
					followMaxNum		= followGetInfo.follow_max_num;
					followerNum	= followGetInfo.follower_num;
					followerMaxNum	= followGetInfo.follower_max_num;
					team_info_id	= followGetInfo.team_info_id;
				}

				if (followGetList != null)
				{
					followList			= followGetList.follow_list;
					eventList			= followGetList.event_list;
					// The event map is filled only when both lists have the same length; the
					// follow at index i gets event value i, and a repeated team id keeps the later
					// value.
					if (followList.Count == eventList.Count)
					{
						int listCount = 0;
						// フォローしているユーザーの数だけイテレート
						foreach(FollowInfo followInfo in followList)
						{
							if (followEventDic.ContainsKey(followInfo.team_id))
							{
								// 要素に対して重複しているIDが存在すれば上書き
								followEventDic[followInfo.team_id] = eventList[listCount];
								++listCount;
							}
							else
							{
								followEventDic.Add(followInfo.team_id, eventList[listCount]);
								++listCount;
							}
						}
					}

					// ホームタウン、チケット数多い順のソート済みデータ計算
					SortByInvitationCardNum();

					// The page count is count / 25 rounded up: 60 gives 2 with remainder 10, so 3
					// pages; 50 gives exactly 2; zero up to 25 gives 1.
					if (followList.Count == 0)
					{
						MaxPageNum = 1;
					}
					else if (followList.Count <= OnePageItemCount)
					{
						MaxPageNum = 1;
					}
					else
					{
						MaxPageNum			= followList.Count / OnePageItemCount;
						// 足らない分はページ数増やして対応
						if (followList.Count % OnePageItemCount != 0)
						{
							MaxPageNum++;
						}
					}
				}
			}

			/// <summary>
			/// A page number below 1 counts as page 1. Page p covers indices (p − 1) × 25 to p × 25
			/// − 1, cut at the list end: page 3 of 60 follows returns indices 50 to 59, and a page
			/// past the end returns an empty list.
			/// </summary>
			public	List<FollowInfo>		GetFollowList(int pageNum)
			{
				if (pageNum < 1)
				{
					pageNum				= 1;
				}
				int start				= (pageNum - 1) * OnePageItemCount;
				int end					= pageNum * OnePageItemCount - 1;
				
				List<FollowInfo> page	= new List<FollowInfo>();
				for (int i = start; i <= end; i++)
				{
					if (i >= followList.Count)
					{
						break;
					}
					page.Add(followList[i]);
				}
				return page;
			}

			/// <summary>
			/// フォローしているユーザーteamIdに特訓キャンプ内のイベントが発生しているかを判定
			/// </summary>
			/// <returns><c>true</c>, if occurrence event was ised, <c>false</c> otherwise.</returns>
			/// <param name="teamId">Team identifier.</param>
			public	bool			IsOccurrenceEvent(long teamId)
			{
				// A team missing from the map and any value other than 1 both count as no event.
				if (!followEventDic.ContainsKey(teamId))
				{
					return false;
				}
				return (followEventDic[teamId] == 1);
			}

			/// <summary>
			/// Returns 0 for a null list, otherwise the sum of every entry's invitationCard.
			/// </summary>
			public	int		GetTotalInvitationCard()
			{
				int total = 0;
				if(followList == null)
				{
					return total;
				}
				foreach(FollowInfo info in followList)
				{
					total += info.invitationCard;
				}
				return total;
			}

			/// <summary>
			/// Runs in the constructor, so the list starts out in this order until OnSorted
			/// replaces it.
			/// </summary>
			private	void	SortByInvitationCardNum()
			{
				if(followList == null)
				{
					return;
				}
				
				// チケット数、ランク、レベルの多い順、同じなら最終アクセス、チームIDの昇順
				followList = followList
					.OrderByDescending	(f => f.invitationCard)
					.ThenByDescending	(f => f.league_rank)
					.ThenByDescending	(f => f.owner_level)
					.ThenBy				(f => f.lastAccesSec)
					.ThenBy				(f => f.team_id)
					.ToList();
			}
		}

		/// <summary>
		/// フレンドホームへ移動する時に使うデータクラス
		/// </summary>
		public class PostData
		{
			/// <summary> ホームタウンに訪問するユーザーteamId </summary>
			public long teamId;
			/// <summary> 訪問するユーザーの特訓キャンプ内でイベントが発生しているかどうか </summary>
			public bool occurrenceEvent;

			public PostData(long teamId, bool occurrenceEvent)
			{
				this.teamId = teamId;
				this.occurrenceEvent = occurrenceEvent;
			}
		}
		#endregion
	}
}
