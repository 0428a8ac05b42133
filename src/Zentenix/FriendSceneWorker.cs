/*
 * Runs the friend scene. Once assets and app data are ready, it fetches the follow summary, waits
 * for FriendMainPanel to take it, then opens the panel at the start view chosen in the static
 * currentSetting. Panel actions arrive as FriendCue values on the Friend stream. Handlers send
 * protocol requests and push each successful response back into the panel, or show a server error.
 * Follow states seen in list responses, or set from other screens through the static helpers, are
 * cached per team id; an outside change marks the worker dirty so RequestUpdateList can post a
 * top-menu reload.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.Define;

namespace Zentenix
{
    public class FriendSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<FriendCue>
    {
		public class Setting
		{
			public StartPanel startPanel;
			public Action closeAction;

			public Setting()
			{
				startPanel = StartPanel.Main;
				closeAction = null;
			}

			public Setting(StartPanel start, Action action)
			{
				startPanel = start;
				closeAction = action;

			}

		}
		/// <summary>
		/// Static, so callers set it before the scene loads and the panel reads it on open;
		/// OnDestroy replaces it with a default Setting, so a later opening starts on Main again.
		/// </summary>
		public static Setting currentSetting = new Setting();
		public enum StartPanel
		{
			Main,
			Search,
		}

        public FriendMainPanel friendMainPanel;
        public FriendSearchInput friendSearchInput;
        public FriendSearchResult friendSearchResult;
        public FriendSearchListPanel friendSearchListPanel;

		/// <summary>
		/// Maps league rank numbers 1 to 6 to icon sprite names; other ranks have no entry, so an
		/// indexer lookup on them throws KeyNotFoundException.
		/// </summary>
		public static Dictionary<int, string> LeagueRankDictionary = new Dictionary<int, string>(){
			{1, "UIParts_icon_league_D"},
			{2, "UIParts_icon_league_C"},
			{3, "UIParts_icon_league_B"},
			{4, "UIParts_icon_league_A"},
			{5, "UIParts_icon_league_S"},
			{6, "UIParts_icon_league_SS"},
		};

		private Cue.CallBackTable<FriendCue> callBackTable;

		/// <summary>
		/// Known follow state per team id, filled from follow and follower list responses and from
		/// UpdateFollowUserState; no code here removes entries.
		/// </summary>
		public Dictionary<long, FollowState> userFollowStateList = new Dictionary<long, FollowState>();
		public int teamInfoId = 0;
		
		public bool isDirty = false;//ボタンクリックでフレンドフォロワーリストが表示される前に遷移した際のフラグ

        //スクロールビューアニメーション用
        [Serializable]
        public class ScrollViewAnim
        {
            public UIScrollView scrollview;
            public List<GameObject> itemList;
            /// <summary>
            /// In SetupListAnimation num becomes the page size and height the item pitch; animDelay
            /// is the per-item step and startDelay the delay before the first item.
            /// </summary>
            public int num;
            public int height;
            public float animDelay;
            public float startDelay;

            public ScrollViewAnim(UIScrollView _scrollview, List<GameObject> _itemList, int _num, int _height, float _animDelay, float _startDelay)
            {
                this.scrollview = _scrollview;
                this.itemList = _itemList;
                this.num = _num;
                this.height = _height;
                this.animDelay = _animDelay;
                this.startDelay = _startDelay;
            }
        }

        /// <summary>
        /// Paging and sort arguments for the GetFollower cue, copied field by field into the
        /// FollowerGetList request.
        /// </summary>
        [Serializable]
        public class GetFollowerInfo
        {
            public int offset;
            public int limit;
            public int sort;
            public int order;

            public GetFollowerInfo(int _offset, int _limit, int _sort, int _order)
            {
                this.offset = _offset;
                this.limit = _limit;
                this.sort = _sort;
                this.order = _order;
            }
        }

		public class FollowState
		{
			public bool is_follow;
			public CommonDefine.FollowStatus followStatus;

		}

		/// <summary>
		/// Everyone in our follow list is followed by us, so is_follow is true; status 1 is stored
		/// as FOLLOW and any other value as MUTUAL.
		/// </summary>
		public void UpdateUserFollowState(FollowGetList.Response response)
		{
			foreach (var follow in response.follow_list)
			{
				UpdateUserFollowState(follow.team_id, true, follow.follow_status ==1? CommonDefine.FollowStatus.FOLLOW: CommonDefine.FollowStatus.MUTUAL);
			}
		}

		public void UpdateUserFollowState(FollowerGetList.Response response)
		{
			foreach (var follow in response.follow_list)
			{
				// For followers, every status except Follower (they follow us one-way) counts as
				// is_follow. Any value other than 1 is stored as MUTUAL.
				UpdateUserFollowState(follow.team_id, follow.follow_status != (int)CommonDefine.FollowStatus.Follower, follow.follow_status == 1 ? CommonDefine.FollowStatus.FOLLOW : CommonDefine.FollowStatus.MUTUAL);
			}
		}

		/// <summary>
		/// Overwrites the fields of an existing entry in place, or adds a new entry the first time
		/// team_id is seen.
		/// </summary>
		private void UpdateUserFollowState(long team_id, bool is_follow, CommonDefine.FollowStatus followStatus)
		{
			if (userFollowStateList.ContainsKey(team_id))
			{
				userFollowStateList[team_id].is_follow = is_follow;
				userFollowStateList[team_id].followStatus = followStatus;
			}
			else
			{
				FollowState temp = new FollowState();
				temp.is_follow = is_follow;
				temp.followStatus = followStatus;
				userFollowStateList.Add(team_id, temp);
			}
		}

		/// <summary>
		/// Entry point for other screens; does nothing when the friend scene is not loaded. Setting
		/// isDirty makes the next RequestUpdateList reload the top menu counts.
		/// </summary>
		public static void UpdateFollowUserState(long team_id, bool is_follow, CommonDefine.FollowStatus followStatus)
		{
			FriendSceneWorker worker = SceneManager.FindWorker<FriendSceneWorker>();
			if (worker != null)
			{
				worker.UpdateUserFollowState(team_id, is_follow, followStatus);
				worker.isDirty = true;	
			}
		}

		/// <summary>
		/// Returns false, with is_follow false and status MUTUAL, when the scene is not loaded or
		/// the team has not been seen, so callers must check the result before using the out
		/// values.
		/// </summary>
		public static bool TryGetFollowState(long team_id, out bool is_follow, out CommonDefine.FollowStatus followStatus)
		{
			FriendSceneWorker worker = SceneManager.FindWorker<FriendSceneWorker>();
			if (worker != null && worker.userFollowStateList.ContainsKey(team_id))
			{
				FollowState tempState = worker.userFollowStateList[team_id];
				is_follow = tempState.is_follow;
				followStatus = tempState.followStatus;
				return true;
			}
			is_follow = false;
			followStatus = CommonDefine.FollowStatus.MUTUAL;
			return false;
		}

		/// <summary>
		/// Posts UpdateTopMenu only if a state changed since the last call, and clears the flag
		/// either way, so repeated calls reload once.
		/// </summary>
		public static void RequestUpdateList()
		{
			FriendSceneWorker worker = SceneManager.FindWorker<FriendSceneWorker>();
			if (worker != null)
			{
				if (worker.isDirty)
				{
					worker.PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.UpdateTopMenu));
				}
				worker.isDirty = false;
			}
		}



        /// <summary>
        /// Open waits for isSetup, which only a successful summary response sets; on an error
        /// status the loop keeps yielding and the panel is not opened from here.
        /// </summary>
        IEnumerator Start()
        {
            yield return WaitForLoadAsset();

			TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBarWorker != null)
			{
				topBarWorker.HelpButton.Push(UnifiedUrl.Id.FRIEND_MAIN);//ヘルプボタン
			}

            AddCueReceiver(Cue.Stream.Friend, this);

            while (!ApplicationCore.dataReady) yield return null;
            this.GetFollowGetInfo();
            while (!this.friendMainPanel.isSetup) yield return null;
            SeHandler.Play(SystemSeID.DialogOpen);
            this.friendMainPanel.Open();
        }

        public override void OnDestroy()
        {
            currentSetting = new Setting();
            this.friendMainPanel = null;
            this.friendSearchInput = null;
            this.friendSearchResult = null;
            this.friendSearchListPanel = null;
            // Leaves the Friend cue stream so no handler runs on the destroyed worker.
            RemoveCueReceiver(this);
            base.OnDestroy();
        }

        /// <summary>
        /// Fetches the summary, refreshes the panel header, then reloads the current sub-view: the
        /// follow list through a GetFollow cue, the follower list directly, and an open recommend
        /// list with With(false) so it only updates. GetFollow refetches only when
        /// isSetupFollowList was cleared first, as RequestUpdateList does; otherwise it reopens the
        /// cached list.
        /// </summary>
        void GetFollowGetInfo()
        {
            FollowGetInfo request = new FollowGetInfo();
            ProtocolManager.Request(request, -1);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as FollowGetInfo.Response;
                if (response.status == 0)
                {
					teamInfoId = response.team_info_id;
					this.friendMainPanel.Setup(response);
					if (friendMainPanel.menuType == FriendMainPanel.MenuType.Follow)
					{
						PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.GetFollow));
					}
					if (friendMainPanel.menuType == FriendMainPanel.MenuType.Follower)
					{
						friendMainPanel.UpdateFollowerInfo();
					}
					if (friendMainPanel.panels.searchListPanel.openflg)
					{
						PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.GetReccomend).With(false));
					}
                }
                else
                {
                    SystemDialogManager.Instance.ShowServerError(response.status);
                }
            };
        }

        //スクロールビューアニメーション用
        public void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
        {
            // Lays every item out at y = -itemHeight * i, then moves only the first page below the
            // view with staggered tweens back to its slots. With height 100, page 5, 8 items,
            // start 0.1 and step 0.05, items 0 to 4 rise from -panel.height to 0 through -400 with
            // delays 0.1 to 0.3. Items 5 to 7 keep -500 to -700 and have no tween.
            scrollView.GetComponent<UIScrollContent>().SortSimple();
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject targetItem = itemList[i].gameObject;
                targetItem.transform.localPosition = new Vector3(0f, -itemHeight * i);
            }
            scrollView.ResetPosition();

            int itemShow = Math.Min(itemList.Count, itemCountInPage);
            TweenPosition tpLast = null;
            // Negative panel height, so animated items start one view height below the top.
            float viewHeight = -scrollView.panel.height;

            for (int i = 0; i < itemShow; ++i)
            {
                GameObject targetItem = itemList[i].gameObject;
                TweenPosition tp = targetItem.GetComponent<TweenPosition>();
                tp.from = new Vector3(0f, viewHeight, 0f);
                tp.to = new Vector3(0f, -itemHeight * i, 0f);
                tp.delay = startDelay + incrementalDelay * i;

                targetItem.transform.localPosition = new Vector3(0f, viewHeight);
                tpLast = tp;
            }
            for (int i = itemShow; i < itemList.Count; i++)
            {
                GameObject targetItem = itemList[i];
                Destroy(targetItem.GetComponent<TweenPosition>());
                targetItem.transform.localPosition = new Vector3(0f, -itemHeight * i, 0f);
            }

            // Only the last animated item, which starts last, updates the scrollbars and position
            // when it lands, then clears its own finish callbacks so this runs once.
            if (tpLast != null)
            {
                tpLast.SetOnFinished(() =>
                {
                    scrollView.UpdateScrollbars();
                    scrollView.ResetPosition();
                    tpLast.onFinished.Clear();
                });
            }
        }
        #region ICueReceiver
        /// <summary>
        /// The dispatch table is built on the first cue and reused. GetFollower expects a
        /// GetFollowerInfo parameter and Serach a boxed uint; unboxing any other type throws
        /// InvalidCastException.
        /// </summary>
        public void OnReceivedCue(FriendCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<FriendCue>
                {
                    { FriendCue.Id.GoMain, OnReceivedCue_GoMain },
					{ FriendCue.Id.RequestUpdateList, OnReceivedCue_RequestUpdateList},
                    { FriendCue.Id.GetFollow, OnReceivedCue_GetFollow },
                    { FriendCue.Id.GetFollower, c => { OnReceivedCue_GetFollower(c, c.parameter as GetFollowerInfo); } },
                    { FriendCue.Id.GetReccomend, OnReceivedCue_GetReccomend },
                    { FriendCue.Id.Serach, c => { OnReceivedCue_Search(c, (uint)c.parameter); } },
                    { FriendCue.Id.ScrollViewAnim, c => { OnReceivedCue_ScrollViewAnim(c, c.parameter as ScrollViewAnim); } },
					{ FriendCue.Id.UpdateTopMenu, OnReceiveCue_UpdateFriendTopMenu},
                };
            }
            callBackTable.Execute(cue);
        }

        void OnReceivedCue_GetFollow(FriendCue cue)
        {
            // A built follow list is reopened without a request; RequestUpdateList and
            // UpdateTopMenu clear the flag to force a fresh fetch.
            if (this.friendMainPanel.isSetupFollowList)
            {
                this.friendMainPanel.OpenFollowList();
                return;
            }
            FollowGetList request = new FollowGetList();
            ProtocolManager.Request(request, -1);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as FollowGetList.Response;
                if (response.status == 0)
                {
					UpdateUserFollowState(response);
                    this.friendMainPanel.SetupFollowList(response);
                    this.friendMainPanel.OpenFollowList();
                }
                else
                {
                    SystemDialogManager.Instance.ShowServerError(response.status);
                }
            };
        }
        void OnReceivedCue_GetFollower(FriendCue cue, GetFollowerInfo info)
        {
            // Unlike the follow list, follower pages are always fetched; info must not be null,
            // since its fields fill the request.
            FollowerGetList request = new FollowerGetList();
            request.request.sort_satus = info.sort;
            request.request.order = info.order;
            request.request.offset = info.offset;
            request.request.limit = info.limit;
            ProtocolManager.Request(request, -1);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as FollowerGetList.Response;
                if (response.status == 0)
                {
                    UpdateUserFollowState(response);
                    this.friendMainPanel.SetupFollowerList(response);
                    this.friendMainPanel.OpenFollowerList();
                }
                else
                {
                    SystemDialogManager.Instance.ShowServerError(response.status);
                }
            };
        }
        void OnReceivedCue_GetReccomend(FriendCue cue)
        {
            // true from the recommend button; false when GetFollowGetInfo refreshes a list that is
            // already open.
            bool openAnim = (bool)cue.parameter;

            if (this.friendMainPanel.isSetupReccomend)
            {
                this.friendMainPanel.OpenReccomendList(openAnim);
                return;
            }
            FollowSearchRecommandList request = new FollowSearchRecommandList();
            ProtocolManager.Request(request,-1);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as FollowSearchRecommandList.Response;
                if (response.status == 0)
                {
                    this.friendMainPanel.SetupReccomndList(response);
                    this.friendMainPanel.OpenReccomendList(openAnim);
                }
                else
                {
                    SystemDialogManager.Instance.ShowServerError(response.status);
                }
            };
        }
        void OnReceivedCue_Search(FriendCue cue, uint team_info_id)
        {
            FollowSearchID request = new FollowSearchID();
            // In the default unchecked context ids above int.MaxValue wrap, so the UInt32.MaxValue
            // that FriendSearchInput clamps to is sent as -1.
            request.request.team_info_id = (int)team_info_id;
            ProtocolManager.Request(request, -1);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as FollowSearchID.Response;
                if (response.status == 0)
                {
                    this.friendMainPanel.SetupSearchResult(response.team_id);
                    this.friendMainPanel.OpenSearchResult(response.team_id);
                }
                else if (response.status == ResultCode.FOLLOW_FAIL_ID_NOT_EXISTS)
                {
                    this.friendMainPanel.SetupSearchResult(0);
                    this.friendMainPanel.OpenSearchResult(0);
                }
                else
                {
                    SystemDialogManager.Instance.ShowServerError(response.status);
                }
            };
        }

		void OnReceivedCue_RequestUpdateList(FriendCue cue)
		{
			//フラグをクリアして最新データを取りに行く
			this.friendMainPanel.isSetupFollowList = false;
			this.friendMainPanel.isSetupReccomend = false;
			// With both flags cleared, any GetFollow or GetReccomend cue posted from the summary
			// response fetches fresh lists.
			this.GetFollowGetInfo();
		}

		/// <summary>
		/// Reloads the summary only. Unlike GetFollowGetInfo it does not refresh open sub-lists; it
		/// clears isSetupFollowList so the next follow tab click fetches again.
		/// </summary>
		void OnReceiveCue_UpdateFriendTopMenu(FriendCue cue)
		{
			FollowGetInfo request = new FollowGetInfo();
			ProtocolManager.Request(request, -1);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as FollowGetInfo.Response;
				if (response.status == 0)
				{
					teamInfoId = response.team_info_id;
					this.friendMainPanel.Setup(response);//一番上のメニュー枠などを生成する
					this.friendMainPanel.isSetupFollowList = false; //フォロワー情報再取得
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(response.status);
				}
			};

		}

        /// <summary>
        /// Restores the top bar depth and pops the help page pushed in Start before terminating the
        /// scene.
        /// </summary>
        void OnReceivedCue_GoMain(FriendCue cue)
        {
            WindowManager.UndoTopBarDepth();
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.Pop();
            }
            TerminateScene();
        }

        void OnReceivedCue_ScrollViewAnim(FriendCue cue, ScrollViewAnim anim)
        {
            // Maps the cue's fields onto this method's parameter order: height to item height, num
            // to page size, then startDelay and animDelay as the per-item step.
            SetupListAnimation(anim.scrollview, anim.itemList, anim.height, anim.num, anim.startDelay, anim.animDelay);
        }
        #endregion
    }
}
