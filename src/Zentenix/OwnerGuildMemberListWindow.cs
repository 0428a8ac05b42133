/*
 * Shows a guild's member list in a scrolling window and, in Control mode, lets the user hand over
 * leadership or kick a member. Open sends a GetGuildMembersDetail request, and the response
 * handler fills the header and rebuilds the rows, which are ordered leader first, then the user's
 * own team, then everyone else. The change-leader and kick buttons confirm through a two-button
 * dialog before sending their request. Each reply shows a result dialog. A completed kick is
 * remembered so that closing reports CloseStatus.Update, while a leader change closes the window
 * with CloseStatus.ChangeLeader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class OwnerGuildMemberListWindow : AppUIWindow
	{
		/// <summary>
		/// Pairs one member's server data with the two action buttons on that member's row, so a
		/// click can be traced back to its member. Either button stays null when the row prefab
		/// lacks the matching child.
		/// </summary>
		public class UIMemberDetail
		{
			public GuildMemberDetail m_memberDetail;
			public AppUIButton m_changeLeaderButton;
			public AppUIButton m_kickMemberButton;
		}

		/// <summary>
		/// Result passed to Close. NoUpdate is used after a failed load or a plain close, Update
		/// after at least one kick succeeded, and ChangeLeader after a leader-change reply with
		/// status 0 or 4022.
		/// </summary>
		public enum CloseStatus
		{
			NoUpdate = 0,
			Update,
			ChangeLeader,
		}

		/// <summary>
		/// View hides every action button. Control shows them on every row except the leader's.
		/// </summary>
		public enum OpeStatus
		{
			View = 0,
			Control,
		}

		/// <summary>UpdatePrevisionMember の action (GetGuildInfo.MemberUpdateAction と同じ値)</summary>
		public enum UpdateType
		{
			Invite_accept = 1,	// 承諾
			Invite_deny = 2,	// 拒否
		}

		private AppUIButton m_closeButton;
		private UILabel m_memberListLabel;
		private AppUIScrollViewController m_memberListScrollView;
		private Zentenix.ProtocolService.GetGuildMembersDetail.Response m_getGuildMembersDetailResponse;
		/// <summary>
		/// Team id of the current leader, taken from Open's arguments. It decides row order, which
		/// icon a row shows, and which row gets no action buttons.
		/// </summary>
		private long m_leaderTeamId;
		private long m_guildId;
		/// <summary>
		/// Holds the window's operation mode as passed to Open, not whether the window is open.
		/// </summary>
		private OpeStatus m_openStatus = OpeStatus.View;
		/// <summary>
		/// Rebuilt on every OnOpen, one entry per row actually added to the scroll view. The click
		/// handlers search it to find which member a button belongs to.
		/// </summary>
		private List<UIMemberDetail> m_uiMemberDetailList;
		/// <summary>
		/// Row whose button was clicked most recently. The kick reply handler reads it to disable
		/// that row's buttons.
		/// </summary>
		private UIMemberDetail m_currentUIMemberDetail;
		/// <summary>
		/// Set once a kick succeeds and read by the close button. Nothing in this class resets it.
		/// </summary>
		private bool m_isUpdate;

		/// <summary>
		/// False until the first successful member response opens the window. Later responses then
		/// rebuild the list in place instead of opening again.
		/// </summary>
		private bool m_isOpened = false;

		public OwnerGuildMemberListWindow(AppUIControl parent, GameObject go) : base(parent, go)
		{
			InitializeUI();
		}

		/// <summary>
		/// Releases the scroll view controller before the base class tears down the window.
		/// </summary>
		public override void Dispose()
		{
			if (m_memberListScrollView != null) {
				m_memberListScrollView.Dispose();
				m_memberListScrollView = null;
			}

			base.Dispose();
		}

		/// <summary>
		/// Looks up the close button, header label and scroll view by hierarchy path. Missing nodes
		/// leave their fields null. Subscribing OnOpen to onOpen is what lets the first base.Open()
		/// build the rows.
		/// </summary>
		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_Guild_Member_List/Button_Close");
			if (m_closeButton != null) {
				m_closeButton.onClick += OnClickClose;
			}

			GameObject go;
			if ((go = GetGameObjectFromPath("Panel_Guild_Member_List/Header/Label")) != null) {
				m_memberListLabel = go.GetComponent<UILabel>();
			}

			GameObject mgmt = GetGameObjectFromPath("Panel_Guild_Member_List/Scroll View");
			GameObject bgmt = GetGameObjectFromPath("Panel_Guild_Member_List/Scroll Bar");
			m_memberListScrollView = new AppUIScrollViewController(mgmt, bgmt);

			onOpen += OnOpen;
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// Expects args as an object array of {guild id as a boxed long, leader team id as a boxed
		/// long, OpeStatus as a boxed int}. The unboxing casts require exactly those boxed types. A
		/// null array returns without sending anything.
		/// </summary>
		public override void Open(object args)
		{
			object[] vals = (object[])args;
			if (vals == null) {
				return;
			}

			var request = new Zentenix.ProtocolService.GetGuildMembersDetail();
			request.request.guildId = (Int64)vals[0];
			request.onReceiveResponse += OnReceiveGetGuildMembersDetailResponse;
			ProtocolManager.Request(request);

			// Reset so the response to this request goes through base.Open() rather than only
			// redrawing.
			m_isOpened = false;

			m_guildId = (Int64)vals[0];
			m_leaderTeamId = (Int64)vals[1];
			m_openStatus = (OpeStatus)(int)vals[2];
		}

		/// <summary>
		/// GetGuildMembersDetail.Responseを受け取った際の処理
		/// </summary>
		/// <param name="res">Zentenix.ProtocolService.ProtocolServiceBase型 API通信結果</param>
		private void OnReceiveGetGuildMembersDetailResponse(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			// Also stored in a field, because OnOpen builds its rows from this response rather
			// than from a parameter. A reply of any other type is ignored.
			m_getGuildMembersDetailResponse = res.responseObject as Zentenix.ProtocolService.GetGuildMembersDetail.Response;
			if (m_getGuildMembersDetailResponse == null) {
				return;
			}

			if (m_getGuildMembersDetailResponse.status == 0) {
				Setup();
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)m_getGuildMembersDetailResponse.status, (button) => {
					{
						Close(CloseStatus.NoUpdate);
					}
				});
			}
		}

		/// <summary>
		/// 画面を表示する際の処理(初回はOpen()、2回目以降はOnOpen()を呼ぶ)
		/// </summary>
		private void Setup()
		{
			// Header text: with 12 members and a maxMember of 30, the wildcards become "12" and
			// "30". A null member list counts as 0.
			OwnerGuildSceneManager manager = (OwnerGuildSceneManager)ParentScene;
			if (manager == null) {
				return;
			}

			var commonGuildInfoRes = manager.GetCommonGuildInfoResponse();

			if (m_memberListLabel != null) {
				int memberNum = 0;
				if (m_getGuildMembersDetailResponse.members != null) {
					memberNum = m_getGuildMembersDetailResponse.members.Count;
				}
				var dic = new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.GuildMemberNumber, memberNum.ToString() },
					{ TextWildCard.GuildMemberMaxNumber, commonGuildInfoRes.maxMember.ToString() },
				};
				m_memberListLabel.text = GetText(TextId.GUILD_LIST_CELL_MEMBER, dic);
			}
			// Clears the old rows before either branch below creates new ones, so a reload never
			// stacks rows.
			m_memberListScrollView.RemoveAll();

			// The first response opens the window through base.Open(). Later responses, such as
			// the reload after a kick fails with status 4012, call OnOpen directly because the
			// window is already showing.
			if (!m_isOpened) {
				m_isOpened = true;
				base.Open();
			} else {
				OnOpen(this, null);
			}
		}

		/// <summary>
		/// ギルドメンバリストを表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void OnOpen(System.Object sender, System.Object args)
		{
			// Builds one row per member from the "guildmemberlist" prefab, then opens the scroll
			// view. If the scene manager or the prefab is missing, it returns before touching the
			// list.
			OwnerGuildSceneManager manager = (OwnerGuildSceneManager)ParentScene;
			if (manager == null) {
				return;
			}

			var prefab = manager.GetPrefabFromName("guildmemberlist");
			if (prefab == null) {
				return;
			}

			GameObject tmpGo;

			m_uiMemberDetailList = new List<UIMemberDetail>();

			// Ordering example: for teams [A, B, C] with leader C and own team B, the result is
			// [C, B, A]. The own-team search excludes the leader, so a user who leads the guild
			// appears only once. If the leader is not among the members, the own team comes first.
			List<GuildMemberDetail> sortedMemberList = new List<GuildMemberDetail>();

			// ギルド長
			GuildMemberDetail leader = m_getGuildMembersDetailResponse.members.Find(s => s.memberInfo.teamId == m_leaderTeamId);
			if (leader != null) {
				sortedMemberList.Add(leader);
			}

			// 自分のチーム
			GuildMemberDetail own = m_getGuildMembersDetailResponse.members.Find(s => (s.memberInfo.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId && s.memberInfo.teamId != m_leaderTeamId));
			if (own != null) {
				sortedMemberList.Add(own);
			}

			// その他のメンバー
			foreach (var mem in m_getGuildMembersDetailResponse.members) {
				if (mem.memberInfo.teamId != m_leaderTeamId && mem.memberInfo.teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) {
					sortedMemberList.Add(mem);
				}
			}

			if (sortedMemberList != null) {
				foreach (var mem in sortedMemberList) {

					UIMemberDetail uiMem = new UIMemberDetail();
					uiMem.m_memberDetail = mem;

					//ギルドメンバー一人ごとのUIを生成
					GameObject go = m_memberListScrollView.AddItem(prefab);
					// If the scroll view does not return a row object, this member is skipped and
					// gets no entry in m_uiMemberDetailList.
					if (go == null) {
						continue;
					}

					//チーム画像を設定
					if ((tmpGo = go.FindChildPath("Team_Logo")) != null) {
						UITexture tex = tmpGo.GetComponent<UITexture>();
						if (tex != null && MonoBehaviourSingleton<TeamLogoManager>.IsExist) {
							MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(tex, mem.memberInfo.teamLogo);
						}
					}
					//代表者名
					if ((tmpGo = go.FindChildPath("Label_Owner_Name")) != null) {
						// Each text label is filled straight from member data, and any
						// UILocalizeCustom component on it is disabled. The team name, level and
						// last-login labels below follow the same pattern.
						UITeamName teamName = tmpGo.AddComponent<UITeamName>();
						if (teamName != null) {
							teamName.Set(mem.memberInfo.ownerName, mem.memberInfo.teamId, true);
						}
						UILocalizeCustom loc = tmpGo.GetComponent<UILocalizeCustom>();
						if (loc != null) {
							loc.enabled = false;
						}
					}
					//チーム名
					if ((tmpGo = go.FindChildPath("Label_Team_Name")) != null) {
						UILabel lb = tmpGo.GetComponent<UILabel>();
						if (lb != null) {
							lb.text = mem.teamName;
						}
						UILocalizeCustom loc = tmpGo.GetComponent<UILocalizeCustom>();
						if (loc != null) {
							loc.enabled = false;
						}
					}
					//団長LV
					if ((tmpGo = go.FindChildPath("Label_Owner_Lv")) != null) {
						UILabel lb = tmpGo.GetComponent<UILabel>();
						if (lb != null) {
							var dic = new Dictionary<TextWildCard, string>() { { TextWildCard.Lv, mem.ownerLevel.ToString() } };
							lb.text = GetText(TextId.GUILD_OWNER_LIST_CELL_LV, dic);
						}
						UILocalizeCustom loc = tmpGo.GetComponent<UILocalizeCustom>();
						if (loc != null) {
							loc.enabled = false;
						}
					}
					//最終ログイン
					if ((tmpGo = go.FindChildPath("Last_Login/Label_Last_Login")) != null) {
						UILabel lb = tmpGo.GetComponent<UILabel>();
						if (lb != null) {
							// Converts the member's last access seconds into display text through
							// TextManager.
							lb.text = MonoBehaviourSingleton<TextManager>.Instance.GetLastLoginString(mem.lastAccesSec);
						}
						UILocalizeCustom loc = tmpGo.GetComponent<UILocalizeCustom>();
						if (loc != null) {
							loc.enabled = false;
						}
					}
					//アイコン（ギルド長）
					if ((tmpGo = go.FindChildPath("Icon_Leader")) != null) {
						// Exactly one of Icon_Leader and Icon_Member is active on each row,
						// depending on whether it is the leader's row.
						if (mem.memberInfo.teamId == m_leaderTeamId) {
							tmpGo.SetActive(true);
						} else {
							tmpGo.SetActive(false);
						}
					}
					//アイコン（一般メンバー）
					if ((tmpGo = go.FindChildPath("Icon_Member")) != null) {
						if (mem.memberInfo.teamId != m_leaderTeamId) {
							tmpGo.SetActive(true);
						} else {
							tmpGo.SetActive(false);
						}
					}
					//団長昇格評価の星表示
					List<GameObject> icons = new List<GameObject>();
					for (int index = 1; index <= 5; ++index) {
						var iconChild = go.FindChildPath("Owner_Grade/Icon_Star_" + index);
						if (iconChild != null) {
							icons.Add(iconChild);
						}
					}
					manager.SetGradeIcon(icons, mem.grade, mem.gradeLevel);
					//ランク
					if ((tmpGo = go.FindChildPath("Icon_Class")) != null) {
						var sprite = tmpGo.GetComponent<UISprite>();
						// Sprite name comes from the manager's dictionary, keyed by leagueRank
						// cast to CommonDefine.League.
						sprite.spriteName = manager.m_dicLeageRankLogoName[(CommonDefine.League)mem.leagueRank];
					}

					//役職移行ボタン
					if ((tmpGo = go.FindChildPath("Button_Leader_Change")) != null) {
						// The button wrapper is created even when the button is hidden, but
						// onClick is subscribed only when it is shown, so hidden buttons never
						// reach the handlers.
						uiMem.m_changeLeaderButton = new AppUIButton(tmpGo, AppUIButton.Type.None);
						if (m_openStatus == OpeStatus.View || mem.memberInfo.teamId == m_leaderTeamId) {
							tmpGo.SetActive(false);
						} else {
							tmpGo.SetActive(true);
							uiMem.m_changeLeaderButton.onClick += OnClickChangeLeader;
						}
					}
					
					//ギルドキックボタン
					if ((tmpGo = go.FindChildPath("Button_Member_Kick")) != null) {
						uiMem.m_kickMemberButton = new AppUIButton(tmpGo, AppUIButton.Type.None);
						if (m_openStatus == OpeStatus.View || mem.memberInfo.teamId == m_leaderTeamId) {
							tmpGo.SetActive(false);
						} else {
							tmpGo.SetActive(true);
							uiMem.m_kickMemberButton.onClick += OnClickKickMember;
						}
					}

					m_uiMemberDetailList.Add(uiMem);

				}
			}

			m_memberListScrollView.Open();
		}

		/// <summary>
		/// 団長権限移行ボタンクリック時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		void OnClickChangeLeader(System.Object sender, System.Object args)
		{
			var btn = (AppUIButton)sender;

			// Finds the row by comparing the sender with each row's change-leader button.
			m_currentUIMemberDetail = m_uiMemberDetailList.Find(s => s.m_changeLeaderButton.Equals(btn));
			if (m_currentUIMemberDetail == null) {
				return;
			}
			
			string title = GetText(TextId.COMM_CONFIRM);
			string mes = GetText(TextId.GUILD_LEADER_CHANGE_DIALOG_MSG);
			string left = GetText(TextId.COMM_OK);
			string right = GetText(TextId.COMM_CANCEL);
			// Copied to a local so the dialog callback sends the request for the row clicked here,
			// even if another click changes m_currentUIMemberDetail first.
			var uiMemberDetail = m_currentUIMemberDetail;

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, mes, left, right, (button) => {
				{
					if (button == SystemDialogManager.Button.Left) {
						var request = new Zentenix.ProtocolService.ChangeGuildLeader();
						request.request.teamId = uiMemberDetail.m_memberDetail.memberInfo.teamId;
						request.onReceiveResponse += OnReceiveChangeGuildLeader;
						ProtocolManager.Request(request);
					}
				}
			});
		}

		/// <summary>
		/// ギルド長の権限の移行
		/// </summary>
		/// <param name="res">API通信結果</param>
		private void OnReceiveChangeGuildLeader(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			var response = res.responseObject as Zentenix.ProtocolService.ChangeGuildLeader.Response;

			// Status 0 and status 4022 each show a dialog and then close with ChangeLeader. Any
			// other status shows the generic status error and leaves the window open.
			if (response.status == 0) {
				string title = GetText(TextId.COMM_CONFIRM);
				string mes = GetText(TextId.GUILD_LEADER_CHANGE_FINISH_DIALOG_MSG);
				string ok = GetText(TextId.COMM_OK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, mes, ok, (button) => {
					{
						Close(CloseStatus.ChangeLeader);
					}
				});
			} else if (response.status == 4022) {
				string title = GetText(TextId.ERROR_CRITICAL_DIALOG_CAPTION);
				string mes = GetText(TextId.GUILD_LEADER_NOT_CHANGE_DIALOG_MSG);
				string ok = GetText(TextId.COMM_OK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(title, mes, ok, (button) => {
					{
						Close(CloseStatus.ChangeLeader);
					}
				});
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
			}
		}

		/// <summary>
		/// ギルドメンバキックボタンクリック時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		void OnClickKickMember(System.Object sender, System.Object args)
		{
			var btn = (AppUIButton)sender;

			// Finds the row by comparing the sender with each row's kick button.
			m_currentUIMemberDetail = m_uiMemberDetailList.Find(s => s.m_kickMemberButton.Equals(btn));
			if (m_currentUIMemberDetail == null) {
				return;
			}

			string title = GetText(TextId.COMM_CONFIRM);
			string mes = GetText(TextId.GUILD_MEMBER_KICK_DIALOG_MSG);
			string left = GetText(TextId.COMM_OK);
			string right = GetText(TextId.COMM_CANCEL);
			var uiMemberDetail = m_currentUIMemberDetail;

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, mes, left, right, (button) => {
				{
					if (button == SystemDialogManager.Button.Left) {
						var request = new Zentenix.ProtocolService.ExecuteGuildSecession();
						// The kicked team's id goes in targetTeamId.
						request.request.targetTeamId = uiMemberDetail.m_memberDetail.memberInfo.teamId;
						request.onReceiveResponse += OnReceiveExecuteGuildSecession;
						ProtocolManager.Request(request);
					}
				}
			});
		}

		/// <summary>
		/// ギルドメンバキックの結果を受け取った際の処理
		/// </summary>
		/// <param name="res">API通信結果</param>
		private void OnReceiveExecuteGuildSecession(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			var response = res.responseObject as Zentenix.ProtocolService.ExecuteGuildSecession.Response;

			// On success, the row stays in the list but both of its buttons are disabled so the
			// member cannot be acted on again. m_isUpdate makes the next close report Update.
			if (response.status == 0) {
				string title = GetText(TextId.COMM_CONFIRM);
				string mes = GetText(TextId.GUILD_MEMBER_KICK_FINISH_DIALOG_MSG);
				string ok = GetText(TextId.COMM_OK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, mes, ok, null);
				m_currentUIMemberDetail.m_changeLeaderButton.Enabled = false;
				m_currentUIMemberDetail.m_kickMemberButton.Enabled = false;
				m_isUpdate = true;
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, (button) => {
					{
						// For status 4012 only, closing the error dialog fetches the member list
						// again. The response goes back through
						// OnReceiveGetGuildMembersDetailResponse and rebuilds the rows with the
						// same leader id and mode. Other statuses leave the list as it is.
						if (response.status == 4012) {
							var request = new Zentenix.ProtocolService.GetGuildMembersDetail();
							request.request.guildId = m_guildId;
							request.onReceiveResponse += OnReceiveGetGuildMembersDetailResponse;
							ProtocolManager.Request(request);
						}
					}
				});
			}
		}

		/// <summary>
		/// 閉じるボタンをクリックした際の処理
		/// </summary>
		/// <param name="sender">操作UI</param>
		/// <param name="args">付随するデータ</param>
		void OnClickClose(System.Object sender, System.Object args)
		{
			// Reports Update if any kick succeeded while this window existed, so the caller can
			// refresh its own data.
			if (m_isUpdate) {
				Close(CloseStatus.Update);
			} else {
				Close(CloseStatus.NoUpdate);
			}
		}
	}
}
