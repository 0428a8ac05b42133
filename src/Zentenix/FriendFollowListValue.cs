/*
 * Fills one row of a follow or follower list and lets the user follow or unfollow that team.
 * SetFollowFriend and SetFollower read the cached follow state from FriendSceneWorker and then
 * fill the row through SetupInternal, with the buttons shown. A button press sends a FollowSetInfo
 * request. A successful response writes the new state back to FriendSceneWorker's shared cache
 * through SetFollowState and refreshes the badge and buttons. Error responses open a system dialog
 * instead.
 */
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;
using Zentenix.Define.Player;
using System.Collections.Generic;
using UnityEngine;
using FollowStatus = Zentenix.Define.CommonDefine.FollowStatus;
using HometownType = Zentenix.Define.CommonDefine.HometownType;

namespace Zentenix
{
	public class FriendFollowListValue : UIElement
	{
		public UISprite teamLogo;
		public UISprite iconClass;
		public UILabel homeTown;
		public UILabel fanTeam;
		public UILabel ownerLv;
		public UILabel teamName;
		public UILabel loginTime;
		public GameObject followMutual;
		public UIButton followButton;
		public UILabel followButtonLabel;

		/// <summary>
		/// Found or added on the "Owner_Grade" child the first time a row is filled, then cached.
		/// </summary>
		private OwnerGradeManager GradeManager;

		UIButton unfollowButton;

		/// <summary>
		/// Team id that follow and unfollow requests send; set on each fill.
		/// </summary>
		private long target_team_id = 0;

		private FollowInfo followInfo = null;

		/// <summary>
		/// Both fields mirror the FriendSceneWorker cache and decide which button and badge are
		/// shown.
		/// </summary>
		bool isFollowFriend;
		FollowStatus followStatus;

		// Use this for initialization
		public override void Awake()
		{
			base.Awake();

			if (followButton != null)
			{
				followButton.onClick.Add(new EventDelegate(this.OnClickFollowButton));
				followButton.isEnabled = true;
			}
			if (followButtonLabel != null)
			{
				followButtonLabel.text = GetText(TextId.FRIEND_FOLLOW_LABEL);
			}

			// The unfollow button is found by child name rather than being assigned, so it is null
			// if that child is missing.
			GameObject unfollow = this.gameObject.FindChild("Button_Unfollow", true);
			if (unfollow != null)
			{
				this.unfollowButton = unfollow.GetComponent<UIButton>();
				if (this.unfollowButton != null)
				{
					this.unfollowButton.onClick.Add(new EventDelegate(this.OnClickUnfollowButton));
					this.unfollowButton.isEnabled = true;
				}
				var unfollowLabel = this.unfollowButton.GetComponentInChildren<UILabel>(true);
				if (unfollowLabel != null)
				{
					unfollowLabel.text = this.GetText(TextId.FRIEND_FOLLOW_UNFOLLOW);
				}
			}
		}

		public override void OnDestroy()
		{
			this.teamLogo = null;
			this.iconClass = null;
			this.homeTown = null;
			this.fanTeam = null;
			this.ownerLv = null;
			this.teamName = null;

			base.OnDestroy();
		}

		/// <summary>
		/// Same steps as SetFollower: cache the info, read the current follow state, then fill the
		/// row with the buttons visible.
		/// </summary>
		public void SetFollowFriend(FollowInfo info)
		{
			this.followInfo = info;
			FriendSceneWorker.TryGetFollowState(info.team_id, out this.isFollowFriend, out this.followStatus);
			this.SetupInternal( info, 0, true );
		}
		public void SetFollower(FollowInfo info)
		{
			this.followInfo = info;
			FriendSceneWorker.TryGetFollowState(info.team_id, out this.isFollowFriend, out this.followStatus);
			this.SetupInternal(info, 0, true);
		}

		/// <summary>
		/// Unlike the public fill methods, this does not re-read the follow state, so the fields
		/// keep whatever they last held.
		/// </summary>
		protected void Setup(FollowInfo info, int follow_flag = 0, bool buttonVisible = false)
		{
			this.followInfo = info;
			this.SetupInternal(info, follow_flag, buttonVisible);
		}

		private void SetupInternal(FollowInfo info, int follow_flag = 0, bool buttonVisible = false)
		{
			this.target_team_id = info.team_id;

			// ロゴ
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamLogo, info.logo);
			// リーグランク
			if (FriendSceneWorker.LeagueRankDictionary.ContainsKey(info.league_rank))
			{
				// Unknown ranks leave the icon sprite unchanged.
				this.iconClass.spriteName = FriendSceneWorker.LeagueRankDictionary[info.league_rank];
			}
			// ファンチーム
			if( info.fan_team_id >= 0 )
			{
				// The spec lookup uses fan_team_id + 1; a negative id means no fan team and clears
				// the label.
				var fan_info = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList( info.fan_team_id + 1 );
				SetWildCard(TextWildCard.FRIEND_FRIEND_FAN, fan_info.TeamName);
				this.fanTeam.text = GetText(TextId.FRIEND_LIST_OWNER_FAN_TEAM);
			}
			else this.fanTeam.text = "";

			// A negative home id clears the label instead of looking up a hometown.
			if( info.home_id >= 0 )
			{
				SetWildCard(TextWildCard.FRIEND_FRIEND_HOME, PlayerDefines.GetHometown((HometownType)info.home_id));
				this.homeTown.text = GetText(TextId.FRIEND_LIST_OWNER_HOMETOWN, new Dictionary<TextWildCard, string>
				{
					{TextWildCard.FRIEND_FRIEND_HOME, PlayerDefines.GetHometown((HometownType)info.home_id)},
				});
			}
			else this.homeTown.text = "";

			// フォロー状態
			this.followMutual.SetActive(this.followStatus == FollowStatus.Mutual); 
			SetupButtons(buttonVisible, this.isFollowFriend);
				
			string time_str = string.Empty;
			// Buckets the seconds since last access using integer division: 150 s gives 2 minutes,
			// 7200 s gives 2 hours, 200000 s gives 2 days, and 14 days or more gives a fixed text.
			if (info.lastAccesSec < (1 * 60))
			{
				// 1分未満はたった今
				time_str = GetText(TextId.FRIEND_LIST_OWNER_LOGIN_TIME_JUST_NOW);
			}
			else if (info.lastAccesSec < (60 * 60))
			{
				time_str = GetText(TextId.FRIEND_LIST_OWNER_LOGIN_TIME_MINUTE, new Dictionary<TextWildCard, string>
				{

					{ TextWildCard.FRIEND_LIST_OWNER_LOGIN_TIME_MINUTE_SU, (info.lastAccesSec / 60).ToString() },
				});
			}
			else if (info.lastAccesSec < (24 * 60 * 60))
			{
				time_str = GetText(TextId.OWNER_LOGIN_TIME_HOUR, new Dictionary<TextWildCard, string>()
				{
						{ TextWildCard.FRIEND_LIST_OWNER_LOGIN_TIME_HOUR_SU, (info.lastAccesSec / (60 * 60)).ToString() },
				});
			}
			else if (info.lastAccesSec < (14 * 24 * 60 * 60))
			{
				time_str = GetText(TextId.FRIEND_LIST_OWNER_LOGIN_TIME_DAY, new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.FRIEND_LIST_OWNER_LOGIN_TIME_DAY_SU, (info.lastAccesSec / (24 * 60 * 60)).ToString() },
				});
			}
			else
			{
				time_str = GetText(TextId.FRIEND_LIST_OWNER_LOGIN_TIME_14DAY_OVER);
			}
			// ログイン
			loginTime.text = GetText(TextId.FRIEND_LIST_OWNER_LAST_LOGIN) + time_str;
			// LV
			this.ownerLv.text = info.owner_level.ToString();

			// 称号
			if (GradeManager != null)
			{
				GradeManager.SetOwnerGrade(info.grade, info.grade_level);
			}
			else
			{
				var parent = gameObject.FindChild("Owner_Grade", true);
				if (parent != null)
				{
					GradeManager = parent.GetComponent<OwnerGradeManager>();
					// Adds the component when the child lacks one, so later fills take the cached
					// branch.
					if (GradeManager == null) GradeManager = parent.AddComponent<OwnerGradeManager>();
					GradeManager.SetOwnerGrade(info.grade, info.grade_level);
				}
			}

			// チーム名
			this.teamName.gameObject.GetComponent<UITeamName>().SetWithDragScroll(info.team_name, target_team_id);

			// Re-enables the row's collider if it has one.
			BoxCollider col = GetComponent<BoxCollider>();
			if( col ) col.enabled = true;
		}

		private void OnClickFollowButton()
		{
			SeHandler.Play(SystemSeID.Click);

			// Sends only when not already following; set_flag 0 asks for a follow and 1 for an
			// unfollow.
			if (!this.isFollowFriend)
			{
				var request = new FollowSetInfo();
				request.request.team_id = this.target_team_id;
				request.request.set_flag = 0;
				request.onReceiveResponse += OnRecieve_Follow;
				ProtocolManager.Request(request);
			}
		}

		private void OnClickUnfollowButton()
		{
			SeHandler.Play(SystemSeID.Click);

			if (this.isFollowFriend)
			{
				var request = new FollowSetInfo();
				request.request.team_id = this.target_team_id;
				request.request.set_flag = 1;
				request.onReceiveResponse += OnRecieve_UnFollow;
				ProtocolManager.Request(request);
			}
		}

		void OnRecieve_Follow( ProtocolServiceBase service )
		{
			var info = (FollowSetInfo.Response)service.responseObject;
			// Status 0 is success; the server's follow_status drives the mutual badge.
			if (info.status == 0)
			{
				SetFollowState(this.followInfo.team_id, true, (FollowStatus)info.follow_status);
			}
			else
			{
				var sd = MonoBehaviourSingleton<SystemDialogManager>.Instance;
				// These two status codes get a dedicated status dialog; any other non-zero status
				// gets the generic server error.
				if( info.status == (int)Define.ErrorCode.StatusCode.FollowSetSelfError || info.status == (int)Define.ErrorCode.StatusCode.FollowSetLimitOver )
				{
					sd.ShowStatusErrorDialog( (Define.ErrorCode.StatusCode)info.status, null );
				}
				else sd.ShowServerError(info.status);

				
			}
		}

		void OnRecieve_UnFollow( ProtocolServiceBase service )
		{
			// Mirrors OnRecieve_Follow, but marks the team as not followed on success.
			var info = (FollowSetInfo.Response)service.responseObject;
			if (info.status == 0)
			{
				SetFollowState(this.followInfo.team_id, false, (FollowStatus)info.follow_status);
			}
			else
			{
				var sd = MonoBehaviourSingleton<SystemDialogManager>.Instance;
				if( info.status == (int)Define.ErrorCode.StatusCode.FollowSetSelfError || info.status == (int)Define.ErrorCode.StatusCode.FollowSetLimitOver )
				{
					sd.ShowStatusErrorDialog( (Define.ErrorCode.StatusCode)info.status, null );
				}
				else sd.ShowServerError(info.status);				
			}
		}

		/// <summary>
		/// Updates the shared cache first so other lists read the same state, then refreshes this
		/// row's fields, badge, label and buttons.
		/// </summary>
		void SetFollowState(long team_id, bool is_follow, FollowStatus follow_status)
		{
			FriendSceneWorker.UpdateFollowUserState(team_id, is_follow, follow_status);

			this.isFollowFriend = is_follow;
			this.followStatus = follow_status;
			this.followMutual.SetActive(follow_status == FollowStatus.Mutual);
			this.followButtonLabel.text = this.isFollowFriend ? GetText(TextId.FRIEND_FOLLOW_UNFOLLOW) : GetText(TextId.FRIEND_FOLLOW_LABEL);
			SetupButtons(true, is_follow);
		}

		/// <summary>
		/// When visible, exactly one button shows: follow if not following, unfollow if following;
		/// when not visible, neither shows.
		/// </summary>
		private void SetupButtons(bool visible, bool is_follow)
		{
			if (this.followButton != null)
			{
				this.followButton.gameObject.SetActive(visible && !is_follow);
			}
			if (this.unfollowButton != null)
			{
				this.unfollowButton.gameObject.SetActive(visible && is_follow);
			}
		}
	}
}
