/*
 * Drives the friend top screen. It routes button clicks to sounds, help ids and FriendCue posts,
 * and takes fetched data back from FriendSceneWorker, which calls Setup and then Open once the
 * follow summary arrives. Setup must run before the list setups because it stores the summary the
 * follow and follower lists are built with. menuType records which sub-view the user picked, so
 * the worker can refresh that view after reloading the summary, and so the main and back buttons
 * do nothing while search is up.
 */
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class FriendMainPanel : UIElement
	{

		[Serializable]
		public class Widgets
		{
			public UIButton followButton;
			public UIButton followerButton;
			public UIButton searchButton;
			public UIButton recommendButton;
			public UIButton searchIdButton;
			public UIButton searchBack;
			public UIButton mainButton;
			public UIButton backButton;

			public UILabel followLabel;
			public UILabel followerLabel;
		}

		[Serializable]
		public class Panels
		{
			public FriendFollowListPanel followList;
			public FriendFollowerListPanel followerList;
			public FriendSearchInput searchInput;
			public FriendSearchListPanel searchListPanel;
			public FriendSearchResult searchResult;
		}


		public Widgets widgets;
		public Panels panels;

		public List<Tween> seachPanelOpenTween;
		public List<Tween> seachPanelCloseTween;

		/// <summary>
		/// FriendSceneWorker.Start polls isSetup to know when to call Open. The other two flags let
		/// the worker reopen already built lists without a request, and the worker clears them to
		/// force a refetch.
		/// </summary>
		public bool isSetup = false;
		public bool isSetupFollowList = false;
		public bool isSetupReccomend = false;

		//空画面遷移防止用
		public enum MenuType
		{
			None,
			Follow,
			Follower,
			Search,
		}

		/// <summary>
		/// Set by the follow, follower and search clicks and by the follow list's search callback;
		/// only the search back button resets it to None.
		/// </summary>
		public MenuType menuType = MenuType.None;

		/// <summary>
		/// Summary from the last Setup call, handed on to the follow and follower list panels when
		/// they are set up.
		/// </summary>
		private FollowGetInfo.Response followInfo;

		void Start()
		{
			EventDelegate.Add(widgets.followButton.onClick, OnClick);
			EventDelegate.Add(widgets.followerButton.onClick, OnClick);
			EventDelegate.Add(widgets.searchButton.onClick, OnClick);
			
			EventDelegate.Add(widgets.searchBack.onClick, OnClick);
			EventDelegate.Add(widgets.recommendButton.onClick, OnClick);
			EventDelegate.Add(widgets.searchIdButton.onClick, OnClick);
			EventDelegate.Add(widgets.mainButton.onClick, OnClick);
			// The follow list reports its own search action through this callback, so menuType
			// becomes Search without going through OnClick.
			panels.followList.onClickSearch = OnClickSearch_FollowList;

			// The back button is looked up by child path rather than assigned in widgets; if the
			// path or its UIButton is missing, back clicks are not wired.
			var objBack = this.gameObject.FindChildPath("Top/Back/Button");
			if (objBack != null)
			{
				widgets.backButton = objBack.GetComponent<UIButton>();
				if (widgets.backButton != null)
				{
					EventDelegate.Add(widgets.backButton.onClick, OnClick);
				}
			}
		}

		public override void OnDestroy()
		{
			this.widgets = null;
			this.panels = null;
			base.OnDestroy();
		}

		/// <summary>
		/// All buttons share this handler and are told apart by UIButton.current; each of the three
		/// tab buttons points the top bar help at a different page before acting.
		/// </summary>
		private void OnClick()
		{
			if (UIButton.current == widgets.followButton)
			{
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if(topBar != null)
				{
					topBar.HelpButton.SetSceneId(Define.UnifiedUrl.Id.FRIEND_MAIN); //追加：3つに分割してヘルプ設定
				}
				this.OnClickFollow();

			}
			else if (UIButton.current == widgets.followerButton)
			{
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar != null)
				{
					topBar.HelpButton.SetSceneId(Define.UnifiedUrl.Id.FRIEND_MAIN2); //追加：3つに分割してヘルプ設定
				}
				this.OnClickFollower();

			}
			else if (UIButton.current == widgets.searchButton)
			{
				menuType = MenuType.Search;
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar != null)
				{
					topBar.HelpButton.SetSceneId(Define.UnifiedUrl.Id.FRIEND_MAIN3); //追加：3つに分割してヘルプ設定
				}

				//初回説明をここに
				if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.PARTNER_SEARCH))
				{
					FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.PARTNER_SEARCH);
				}
				SeHandler.Play(SystemSeID.Click);
			}
			else if (UIButton.current == widgets.searchBack)
			{
				menuType = MenuType.None;
				if (FriendSceneWorker.currentSetting == null)
				{
					SeHandler.Play(SystemSeID.Cancel);
					return;
				}
				// When the scene was opened directly into search, leaving search leaves the whole
				// scene: the caller's closeAction runs and GoMain is posted, which the worker
				// handles by terminating the scene.
				if (FriendSceneWorker.currentSetting.startPanel == FriendSceneWorker.StartPanel.Search)
				{
					FriendSceneWorker.currentSetting.closeAction.Call();
					this.OnClickMain();
					return;
				}
				SeHandler.Play(SystemSeID.Cancel);
			}
			else if (UIButton.current == widgets.recommendButton)
			{
				this.OnClickReccomend();
			}
			else if (UIButton.current == widgets.searchIdButton)
			{
				SeHandler.Play(SystemSeID.Click);
			}
			else if (UIButton.current == widgets.mainButton || UIButton.current == widgets.backButton)
			{
				// Skipped while menuType is Search, so these buttons cannot close the scene from
				// the search view.
				if (menuType != MenuType.Search)
				{
					OnClickMain();
				}
			}
			
		}

		/// <summary>
		/// The counts are published as text wildcards before the labels are read, so GetText fills
		/// in the new numbers. team_info_id is the player's own ID, shown by the search input.
		/// </summary>
		public void Setup(FollowGetInfo.Response response)
		{
			SetWildCard(TextWildCard.MAX_FRIEND_MAIN_FOLLOW_COUNT, response.follow_max_num.ToString());
			SetWildCard(TextWildCard.MAX_FRIEND_MAIN_FOLLOWER_COUNT, response.follower_max_num.ToString());
			SetWildCard(TextWildCard.FRIEND_MAIN_FOLLOWER_COUNT, response.follower_num.ToString());
			SetWildCard(TextWildCard.FRIEND_MAIN_FOLLOW_COUNT, response.follow_num.ToString());
			widgets.followLabel.text = GetText(TextId.FRIEND_MAIN_FOLLOW);
			widgets.followerLabel.text = GetText(TextId.FRIEND_MAIN_FOLLOWER);
			panels.searchInput.Setup((uint)response.team_info_id);
			followInfo = response;
			isSetup = true;
		}

		/// <summary>
		/// Does nothing without a start setting; otherwise opens according to the caller's
		/// startPanel.
		/// </summary>
		public void Open()
		{
			if (FriendSceneWorker.currentSetting != null)
			{
				ChageStartPanel(FriendSceneWorker.currentSetting.startPanel);
			}
		}
		private void ChageStartPanel(FriendSceneWorker.StartPanel start)
		{
			if (start == FriendSceneWorker.StartPanel.Main)
			{
				//初回説明をここに
				if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.PARTNER_TOP))
				{
					FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.PARTNER_TOP);
				}
				Open(this.gameObject);
			}
			else if (start == FriendSceneWorker.StartPanel.Search)
			{
				// A search start skips Open(gameObject): the open tweens run first, and only after
				// they finish are the first-time help and input re-enabled.
				StartCoroutine(
					CoActionTweens(
						seachPanelOpenTween,
						() =>
						{
							//初回説明をここに
							if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.PARTNER_SEARCH))
							{
								FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.PARTNER_SEARCH);
							}
							Basic.AllowInput = true;
						})
				);
			}


		}

		IEnumerator CoActionTweens(List<Tween> tweens, Action action)
		{
			yield return StartCoroutine(CoActionTween(tweens));
			action.Call();
		}

		public void SetupFollowList(FollowGetList.Response response)
		{
			panels.followList.Setup(response.follow_list, followInfo);
			isSetupFollowList = true;
		}

		public void OpenFollowList()
		{
			panels.followList.Open();
		}

		public void SetupFollowerList(FollowerGetList.Response response)
		{
			// The follower panel decides whether this is its first load; only the first load also
			// receives the summary.
			if (panels.followerList.IsNeedInitSetup())
			{
				panels.followerList.InitSetup(response.follow_list, followInfo);
			}
			else
			{
				panels.followerList.Setup(response.follow_list, false);
			}
		}

		public void OpenFollowerList()
		{
			panels.followerList.Open();
		}

		public void SetupReccomndList(FollowSearchRecommandList.Response response)
		{
			panels.searchListPanel.Setup(response.follow_list);
			isSetupReccomend = true;
		}

		/// <summary>
		/// true runs the list's open path, as the recommend button asks; false, used when the
		/// worker refreshes a list already showing, only updates its contents.
		/// </summary>
		public void OpenReccomendList(bool open = false)
        {
            if (open)
            {
                panels.searchListPanel.Open();
            }
            else
            {
                panels.searchListPanel.UpdateInfo();
            }
        }

		/// <summary>
		/// team_id is not used; the result panel is reset the same way for found and not-found
		/// searches.
		/// </summary>
		public void SetupSearchResult(long team_id)
		{
			panels.searchResult.Setup();
		}

		public void OpenSearchResult(long team_id)
		{
            // 0 means no match and shows the result panel; any other id opens that team's
            // information scene instead, so a search answered with team 1234 adds
            // OwnerInformationTeamOther for 1234.
            if (team_id == 0)
            {
                panels.searchResult.Open();
            }
            else
            {
				SceneManager.AddScene(ScenePattern.OwnerInformationTeamOther, team_id);
            }
		}

        public void OnClickFollow()
        {
			menuType = MenuType.Follow;
            SeHandler.Play(SystemSeID.Click);
			SeHandler.Play(SystemSeID.DialogOpen);
            PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.GetFollow));
        }

        public void OnClickFollower()
        {
			menuType = MenuType.Follower;
            SeHandler.Play(SystemSeID.Click);
            SeHandler.Play(SystemSeID.DialogOpen);
			panels.followerList.GetInitInfo();//追加：フォロ＞ー一覧のみ初回だけ別処理
        }

		//------追加：フォロワーリスト更新メソッド
		public void UpdateFollowerInfo()
		{
			panels.followerList.UpdateInfo();
		}

        public void OnClickReccomend()
        {
            SeHandler.Play(SystemSeID.Click);
			SeHandler.Play(SystemSeID.DialogOpen);
			// With(true) asks the worker to open the recommend list through its open path rather
			// than only refresh it.
			PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.GetReccomend).With(true));
        }

        void OnClickMain()
        {
            SeHandler.Play(SystemSeID.Cancel);
            PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.GoMain));
        }

        public void OnClickSearch_FollowList()
        {
			menuType = MenuType.Search; //追加：遷移指定
        }
	}
}
