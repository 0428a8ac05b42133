/*
 * Builds and runs the owner-guild UI scene. Once assets load, it creates one window object for
 * each panel found under the scene root, fills the play-time and member-count text tables from
 * application specs, and raises onInitialized. Start records the guild id and the guest flag, then
 * requests common guild info; that reply decides whether the top list, the own-guild info window
 * or the guest info window opens. Close events from the windows return here, where they refetch
 * the guild summary, hide every panel, or remove the scene and raise one of the close events. The
 * windows call back into the shared helpers to fill owner and guild rows and to query join limits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// オーナーズギルド
	/// </summary>
	public class OwnerGuildSceneManager : AppUIScene
	{
		// ギルド名文字数
		public const int GUILD_NAME_LENGTH = 10;

		// BBSログコメント文字数
		public const int BBS_LOG_COMMENT_LENGTH = 20;

		// チームID文字数
		public const int TEAM_INFO_ID_LENGTH = 10;

		// ギルドコメント文字数
		public const int GUILD_COMMENT_LENGTH = 30;

		/// <summary>
		/// Prefabファイル名
		/// </summary>
		public const string m_uiRootOwnerGuildPrefabName = "ui_root_ownerguild";
		/// <summary>
		/// Extra prefab names loaded with the root prefab ui_root_ownerguild; CreateSceneManager
		/// passes all of them as the additional asset list.
		/// </summary>
		public const string m_guildListPrefabName = "guildlist";
		public const string m_guildListStatusCheckPrefabName = "guildliststatuscheck";
		public const string m_guildMemberPrefabName = "guildmemberlist";
		public const string m_gvgResultListPrefabName = "gvgresultlist";
		public const string m_memberListPrefabName = "memberlist";
		public const string m_owneListPrefabName = "ownerlist";

		/// <summary>
		/// Also in CreateSceneManager's extra asset list, and fetched again by name in InitializeUI
		/// to give the drum roll window its row template.
		/// </summary>
		public const string m_drumRollListPrefabName = "label_1";

		/// <summary>
		/// WindowType
		/// </summary>
		public enum WindowType
		{
			/// <summary>
			/// Each value maps to one window field through GetWindow; a new value needs its own
			/// case there, otherwise GetWindow returns null for it.
			/// </summary>
			Top,                        // 一覧トップ
			Search,                     // ギルド検索条件入力
			Establish,                  // ギルド作成条件入力
			InviteSetting,              // ギルド勧誘希望設定
			SearchResult,               // ギルド検索結果
			EntryRequest,               // ギルドに入団申請
			StatusCheck,                // ギルドに入団申請状況確認
			Information,                // 自ギルド情報
			Control,                    // ギルド限定の操作
			TreasureBoxDetail,          // ギルド報酬詳細
			InformationGuest,           // Guest情報
			SearchOwner,                // オーナー検索入力
			SearchOwnerResult,          // オーナー検索結果
			AdmitEntryRequest,          // ギルドから入団申請状態確認
			MemberList,                 // メンバー一覧
			InviteMenu,                 // 勧誘メニュー
			GvGResult,                  // GvG報酬詳細
			DrumRoll,                   // ドラムロール対戦表
			AdmitInvite,				// 申请结果
		}

		/// <summary>
		/// ギルド勧誘条件設定
		/// </summary>
		public enum AdmitType
		{
			/// <summary>
			/// These numbers are the keys used for subscription icons in SetupGuildInformation: 0
			/// is shown by the Style_2 object, 1 by Style_1 and 2 by Style_3.
			/// </summary>
			Admit = 0,                  // 申請
			Auto,                       // 自動許諾
			NoRecruit,                  // 勧誘を希望しない
		}

		/// <summary>
		/// 加入制限
		/// </summary>
		public enum JoinLimit
		{
			/// <summary>
			/// Compared against limitType in the join-limit reply: Limit shows the restriction
			/// dialog with its date, NoLimit shows the confirmation dialog, and None shows nothing.
			/// </summary>
			None = 0,                   // なし
			Limit,                      // 制限
			NoLimit                     // なし
		}

		/// <summary>
		/// ギルド申請処理状態
		/// </summary>
		public enum GuilRequestAction
		{
			/// <summary>
			/// Numbered explicitly and in a different order from TeamRequestAction, so a value of
			/// one enum must not be cast into the other.
			/// </summary>
			Cancel = 1,     // 取り消し
			Reject = 2,     // 却下
			Admit = 3       // 許諾あるいは承認待ちへ
		}

		/// <summary>
		/// 申請ステータス
		/// </summary>
		public enum RequestStatus
		{
			Invite = 1,     // 招待
			Entry = 2       // 申請
		}

		/// <summary>
		/// 入団申請状況確認応答ステータス
		/// </summary>
		public enum EntryRequestResponseStatus
		{
			Request = 1,    // 申請
			Entry = 2       // 入団
		}

		/// <summary>
		/// チーム申請処理状態
		/// </summary>
		public enum TeamRequestAction
		{
			/// <summary>
			/// Same three actions as GuilRequestAction, but Admit comes first here; keep these
			/// explicit numbers when comparing raw integers.
			/// </summary>
			Admit = 1,          // 許諾
			Cancel = 2,         // 取り消し
			Reject = 3          // 却下
		}

		/// <summary>
		/// ギルド情報とボタン
		/// </summary>
		public class UIGuildInfo
		{
			public Zentenix.ProtocolService.Param.GuildInfo m_guildInfo;
			public AppUIButton m_btn1;
			public AppUIButton m_btn2;
		}

		/// <summary>
		/// ギルドチーム情報とボタン
		/// </summary>
		public class UIGuildTeamInfo
		{
			public Zentenix.ProtocolService.Param.GuildTeamInfo m_guildTeamInfo;
			public AppUIButton m_btn1;
			public AppUIButton m_btn2;
		}

		/// <summary>
		/// WindowType
		/// </summary>
		private OwnerGuildTopWindow m_topWindow;
		/// <summary>
		/// Created in InitializeUI, one for each panel found. A field stays null if its panel is
		/// missing. GetWindow hands out these same references, and the close-start handlers touch
		/// every one of them.
		/// </summary>
		private OwnerGuildSearchWindow m_searchWindow;
		private OwnerGuildEstablishWindow m_establishWindow;
		private OwnerGuildInviteSettingWindow m_inviteSettingWindow;
		private OwnerGuildSearchResultWindow m_searchResultWindow;
		private OwnerGuildEntryRequestWindow m_entryRequestWindow;
		private OwnerGuildStatusCheckWindow m_statusCheckWindow;
		private OwnerGuildInformationWindow m_informationWindow;
		private OwnerGuildControlWindow m_controlWindow;
		private OwnerGuildTreasureBoxDetailWindow m_treasureBoxDetailWindow;
		private OwnerGuildInformationGuestWindow m_informationGuestWindow;
		private OwnerGuildSearchOwnerWindow m_searchOwnerWindow;
		private OwnerGuildSearchOwnerResultWindow m_searchOwnerResultWindow;
		private OwnerGuildAdmitEntryRequestWindow m_admitEntryRequestWindow;
		private OwnerGuildMemberListWindow m_memberListWindow;
		private OwnerGuildInviteMenuWindow m_inviteMenuWindow;
		private OwnerGuildGvGResultWindow m_gvgResultWindow;
		private OwnerGuildDrumRollWindow m_drumRollWindow;
		private OwnerGuildAdmitInviteWindow m_admitInviteWindow;


		/// <summary>
		/// 開くオーナーズギルドID
		/// </summary>
		private Int64 m_openGuildId = 0;

		/// <summary>
		/// ギルド共通情報[条件/結果/状態]
		/// </summary>
		private Zentenix.ProtocolService.GetCommonGuildInfo.Response m_getCommonGuildInfoResponse;

		/// <summary>
		/// リーグランクロゴ
		/// </summary>
		public readonly Dictionary<CommonDefine.League, string> m_dicLeageRankLogoName = new Dictionary<CommonDefine.League, string>()
		{
			{ CommonDefine.League.D, "UIParts_icon_league_D" },
			{ CommonDefine.League.C, "UIParts_icon_league_C" },
			{ CommonDefine.League.B, "UIParts_icon_league_B" },
			{ CommonDefine.League.A, "UIParts_icon_league_A" },
			{ CommonDefine.League.S, "UIParts_icon_league_S" },
			{ CommonDefine.League.SS, "UIParts_icon_league_SS" },
		};

		/// <summary>
		/// イベントプレイスタイル配列
		/// </summary>
		public readonly Dictionary<int, string> m_dicSearchEventPlayStyleText = new Dictionary<int, string>()
		{
			{ 0, TextId.GUILD_PLAYSTYLE_SEARCH_DEFAULT},
			{ 1, TextId.GUILD_PLAYSTYLE_EVENT_1},
			{ 2, TextId.GUILD_PLAYSTYLE_EVENT_3},
			{ 3, TextId.GUILD_PLAYSTYLE_EVENT_2},
			{ 4, TextId.GUILD_PLAYSTYLE_EVENT_4}
		};
		/// <summary>
		/// Same texts as the search table but without key 0, so control settings cannot select the
		/// search-default entry. Keys 2 and 3 map to EVENT_3 and EVENT_2, the same swap that the
		/// event icon tables use.
		/// </summary>
		public readonly Dictionary<int, string> m_dicControlEventPlayStyleText = new Dictionary<int, string>()
		{
			{ 1, TextId.GUILD_PLAYSTYLE_EVENT_1},
			{ 2, TextId.GUILD_PLAYSTYLE_EVENT_3},
			{ 3, TextId.GUILD_PLAYSTYLE_EVENT_2},
			{ 4, TextId.GUILD_PLAYSTYLE_EVENT_4}
		};

		/// <summary>
		/// チャットスタイル配列
		/// </summary>
		public readonly Dictionary<int, string> m_dicSearchBBSStyleText = new Dictionary<int, string>()
		{
			{ 0, TextId.GUILD_PLAYSTYLE_SEARCH_DEFAULT},
			{ 1, TextId.GUILD_PLAYSTYLE_CHAT_1},
			{ 2, TextId.GUILD_PLAYSTYLE_CHAT_2},
			{ 3, TextId.GUILD_PLAYSTYLE_CHAT_3},
		};
		/// <summary>
		/// Control variant of the chat-style table, again without the search-default key 0.
		/// </summary>
		public readonly Dictionary<int, string> m_dicControlBBSStyleText = new Dictionary<int, string>()
		{
			{ 1, TextId.GUILD_PLAYSTYLE_CHAT_1},
			{ 2, TextId.GUILD_PLAYSTYLE_CHAT_2},
			{ 3, TextId.GUILD_PLAYSTYLE_CHAT_3},
		};

		/// <summary>
		/// グレードのスプライト
		/// </summary>
		private Dictionary<CommonDefine.Grade, string> m_dicGradeSpriteName = new Dictionary<CommonDefine.Grade, string>()
		{
			{ CommonDefine.Grade.Bronze, "UIParts_icon_grade_bronze" },
			{ CommonDefine.Grade.Silver, "UIParts_icon_grade_silver" },
			{ CommonDefine.Grade.Gold, "UIParts_icon_grade_gold" }
		};

		/// <summary>
		/// ギルドメンバー数テキスト
		/// </summary>
		public readonly Dictionary<int, string> m_dicSearchGuildMemberText = new Dictionary<int, string>();

		/// <summary>
		/// Filled in InitializeUI from the active-time specs. The search table and the second
		/// control table get every Activetime, including 0, while the first control table leaves 0
		/// out.
		/// </summary>
		private Dictionary<int, string> m_dicSearchPlayTimeText = new Dictionary<int, string>();
		private Dictionary<int, string> m_dicControlPlayTime1Text = new Dictionary<int, string>();
		private Dictionary<int, string> m_dicControlPlayTime2Text = new Dictionary<int, string>();

		/// <summary>
		/// オーナー情報表示中フラグ
		/// </summary>
		private bool m_isOpenOwnerInformation = false;

		/// <summary>
		/// ゲストとしてギルド情報を開くか
		/// </summary>
		private bool m_requestOpenGuestGuild = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OwnerGuildSceneManager(GameObject go)
		: base(go)
		{
		}

		/// <summary>
		/// コンストラクタ(NGUI)
		/// </summary>
		public OwnerGuildSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
		: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			// InitializeUI therefore runs only after the asset loader reports, and only when it
			// passes a non-null parent object.
			this.onAssetInitialized += OnAssetInitialized;
		}

		/// <summary>
		/// Event
		/// </summary>
		public event AppUIEventHandler onInitialized;

		/// <summary>
		/// Raised after the scene has removed itself from the AppUI system, when no follow-up
		/// destination was chosen.
		/// </summary>
		public event AppUIEventHandler onClosed;

		/// <summary>
		/// Raised instead of onClosed when the information window closes with GoToExciteMatch.
		/// </summary>
		public event AppUIEventHandler onClosedAndGoToExciteMatch;

		/// <summary>
		/// Raised instead of onClosed when the information window closes with OpenEventAllStars.
		/// </summary>
		public event AppUIEventHandler onClosedAndGoToEventAllStars;

		/// <summary>
		/// 作成
		/// </summary>
		public static OwnerGuildSceneManager CreateSceneManager(GameObject parentObject)
		{
			// Every name must match a prefab that the OwnerGuild asset type can load, because
			// InitializeUI later reads the drum roll entry back by name.
			string[] etcPrefabNameList =
			{
				m_guildListPrefabName,
				m_guildListStatusCheckPrefabName,
				m_guildMemberPrefabName,
				m_gvgResultListPrefabName,
				m_memberListPrefabName,
				m_owneListPrefabName,
				m_drumRollListPrefabName
			};
			// Uses the NGUI constructor, which subscribes OnAssetInitialized so the UI builds
			// itself once loading finishes.
			return new OwnerGuildSceneManager(parentObject, AssetLoader.Type.OwnerGuild, m_uiRootOwnerGuildPrefabName, etcPrefabNameList);
		}

		/// <summary>
		/// アセット初期化イベントハンドラ
		/// </summary>
		void OnAssetInitialized(object sender, object args)
		{
			// args carries the instantiated parent object. When it is null, nothing is built, no
			// window exists and onInitialized is never raised.
			GameObject parent = (GameObject)args;
			if (parent != null)
			{
				InitializeUI();
			}
		}


		/// <summary>
		/// 破棄
		/// </summary>
		public override void Dispose()
		{

			// Posts the cues with true, undoing the false cues posted in OnOpenInformation, so the
			// town camera and root return when the guild scene goes away. Each cue is sent only
			// when its PrefsManager switch is on, and none is sent when no CueManager exists.
			if (MonoBehaviourSingleton<CueManager>.IsExist)
			{
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
				{
					MonoBehaviourSingleton<CueManager>.Instance.Post(
							new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(true), null);
				}
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
				{
					MonoBehaviourSingleton<CueManager>.Instance.Post(
							new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(true), null);
				}
			}

			// Pairs with ChangeTopBarDepth in Start, and the Pop below pairs with the help-button
			// Push there.
			WindowManager.UndoTopBarDepth();
			var worker = SceneManager.FindWorker<TopBarSceneWorker>();

			if (worker != null)
			{
				worker.HelpButton.Pop();
			}

			// Destroys the whole hierarchy built from ui_root_ownerguild, and with it the panel of
			// every window.
			UnityEngine.Object.Destroy(SceneRoot);
			base.Dispose();
		}

		/// <summary>
		/// アセットからUI生成
		/// </summary>
		public void InitializeUI()
		{
			GameObject go;

			// Turns off the root prefab's own Camera child when it has one.
			if ((go = UnityExtention.FindChildPath(SceneRoot, "Camera")) != null)
			{
				go.SetActive(false);
			}

			// Dictionary.Add throws on a repeated key, so each Activetime in the specs must be
			// unique, and this method can run only once per instance, since the tables are never
			// cleared.
			List<GuildActiveTimeTextSpec> specList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildActiveTimeTextSpec();
			foreach (GuildActiveTimeTextSpec spec in specList)
			{
				// Example: specs with Activetime 0, 1 and 2 give the search table and the second
				// control table keys 0, 1 and 2, while the first control table gets only 1 and 2.
				if (spec.Activetime == 0)
				{
					m_dicSearchPlayTimeText.Add(spec.Activetime, GetText(spec.Activetimetext));
					m_dicControlPlayTime2Text.Add(spec.Activetime, GetText(spec.Activetimetext));
				}
				else
				{
					m_dicSearchPlayTimeText.Add(spec.Activetime, GetText(spec.Activetimetext));
					m_dicControlPlayTime1Text.Add(spec.Activetime, GetText(spec.Activetimetext));
					m_dicControlPlayTime2Text.Add(spec.Activetime, GetText(spec.Activetimetext));
				}
			}

			// Key 0 holds the search-default text, and keys 1 up to MaxMember - 1 hold
			// member-count text. With MaxMember 30 that is keys 1 to 29, so SetGuildMember must
			// receive an index from 0 to 29.
			int maxMember = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildSpec().MaxMember;
			m_dicSearchGuildMemberText.Add(0, GetText(TextId.GUILD_PLAYSTYLE_SEARCH_DEFAULT));
			for (int i = 1; i < maxMember; ++i)
			{
				m_dicSearchGuildMemberText.Add(i, GetText(TextId.GUILD_PLAYSTYLE_MEMBER,
						new System.Collections.Generic.Dictionary<TextWildCard, string>()
							{ { TextWildCard.OWNERGUILD_MEMBER_MAX, i.ToString() } }
							));
			}


			// Each panel is looked up by name under the scene root, and a window is created only
			// when its panel exists. The close-start handlers later call into every field, so they
			// rely on all of these panels being present.
			if ((go = GetPanelSetObject("Panel_Set_OwnerGuild_Top")) != null)
			{
				m_topWindow = new OwnerGuildTopWindow(this, go);
				m_topWindow.onOpen += OnOpenTop;
				m_topWindow.onClose += OnCloseTop;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Search")) != null)
			{
				m_searchWindow = new OwnerGuildSearchWindow(this, go);
				// 他でSEでるので再生させない
				m_searchWindow.WindowType = AppUIWindow.Type.PopUp;
				m_searchWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Establish")) != null)
			{
				m_establishWindow = new OwnerGuildEstablishWindow(this, go);
				// 他でSEでるので再生させない
				m_establishWindow.WindowType = AppUIWindow.Type.PopUp;
				m_establishWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Solicitation_Hope")) != null)
			{
				m_inviteSettingWindow = new OwnerGuildInviteSettingWindow(this, go);
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Search_Result")) != null)
			{
				m_searchResultWindow = new OwnerGuildSearchResultWindow(this, go);
				// 他でSEでるので再生させない
				m_searchResultWindow.WindowType = AppUIWindow.Type.PopUp;
				m_searchResultWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Apply")) != null)
			{
				m_entryRequestWindow = new OwnerGuildEntryRequestWindow(this, go);
				// 他でSEでるので再生させない
				m_entryRequestWindow.WindowType = AppUIWindow.Type.PopUp;
				m_entryRequestWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Status_Check")) != null)
			{
				m_statusCheckWindow = new OwnerGuildStatusCheckWindow(this, go);
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Infomation")) != null)
			{
				// Only the own-guild and guest info windows are hooked for open and close; the
				// other windows report back through their own code, not through this class.
				m_informationWindow = new OwnerGuildInformationWindow(this, go);
				m_informationWindow.onOpen += OnOpenInformation;
				m_informationWindow.onClose += OnCloseInformation;
				m_informationWindow.onCloseStart += OnCloseInformationStart;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Control")) != null)
			{
				m_controlWindow = new OwnerGuildControlWindow(this, go);
				// 他でSEでるので再生させない
				m_controlWindow.WindowType = AppUIWindow.Type.PopUp;
				m_controlWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Treasure_Chest_Detail")) != null)
			{
				m_treasureBoxDetailWindow = new OwnerGuildTreasureBoxDetailWindow(this, go);
				// 他でSEでるので再生させない
				m_treasureBoxDetailWindow.WindowType = AppUIWindow.Type.PopUp;
				m_treasureBoxDetailWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Infomation_Guest")) != null)
			{
				m_informationGuestWindow = new OwnerGuildInformationGuestWindow(this, go);
				m_informationGuestWindow.onOpen += OnOpenInformationGuest;
				m_informationGuestWindow.onClose += OnCloseInformationGuest;
				m_informationGuestWindow.onCloseStart += OnCloseInformationGuestStart;
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Invitation_Input")) != null)
			{
				m_searchOwnerWindow = new OwnerGuildSearchOwnerWindow(this, go);
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Invitation_Search_Result")) != null)
			{
				m_searchOwnerResultWindow = new OwnerGuildSearchOwnerResultWindow(this, go);
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Invitation_Decide")) != null)
			{
				m_admitEntryRequestWindow = new OwnerGuildAdmitEntryRequestWindow(this, go);
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Member_List")) != null)
			{
				m_memberListWindow = new OwnerGuildMemberListWindow(this, go);
				// 他でSEでるので再生させない
				m_memberListWindow.WindowType = AppUIWindow.Type.PopUp;
				m_memberListWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Invitation_Confirm")) != null)
			{
				m_inviteMenuWindow = new OwnerGuildInviteMenuWindow(this, go);
			}
			if ((go = GetPanelSetObject("Panel_Set_GvG_Result")) != null)
			{
				m_gvgResultWindow = new OwnerGuildGvGResultWindow(this, go);
				// 他でSEでるので再生させない
				m_gvgResultWindow.WindowType = AppUIWindow.Type.PopUp;
				m_gvgResultWindow.CloseSeEnabled = false;
			}
			if ((go = GetPanelSetObject("Panel_Set_Drumroll_Window")) != null)
			{
				// The drum roll window also receives the label_1 prefab, which it uses as its list
				// row.
				m_drumRollWindow = new OwnerGuildDrumRollWindow(this, go,
					GetPrefabFromName(m_drumRollListPrefabName));
			}
			if ((go = GetPanelSetObject("Panel_Set_Guild_Solicitation_Apply")) != null)
			{
				m_admitInviteWindow = new OwnerGuildAdmitInviteWindow(this, go);
			}
			// Resets per-open state, so no guild is chosen until Start and owner information
			// counts as not showing.
			m_openGuildId = 0;
			m_isOpenOwnerInformation = false;

			// Raised last, after every window has been created, so listeners may call Start, whose
			// reply opens windows made above.
			onInitialized(this, null);
		}

		/// <summary>
		/// 画面開始
		/// </summary>
		public void Start(Int64 guildId, bool openGuestGuild = false)
		{
			// Pushes this scene's help entry; Dispose pops it again.
			var worker = SceneManager.FindWorker<TopBarSceneWorker>();

			if (worker != null)
			{
				worker.HelpButton.Push(UnifiedUrl.Id.Help_A203);
			}

			//TopBar上のUIが見えるように
			WindowManager.ChangeTopBarDepth(BBS_LOG_COMMENT_LENGTH, force: false);

			// Both values must be set before the request is sent, because
			// OnReceiveGetCommonGuildInfo reads them when the reply arrives.
			m_openGuildId = guildId;

			m_requestOpenGuestGuild = openGuestGuild;

			// ギルド共通情報更新処理
			var request = new Zentenix.ProtocolService.GetCommonGuildInfo();
			request.onReceiveResponse += OnReceiveGetCommonGuildInfo;
			ProtocolManager.Request(request, timeout: -1);
		}

		/// <summary>
		/// ギルド共通情報受信
		/// </summary>
		private void OnReceiveGetCommonGuildInfo(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			// Kept for GetCommonGuildInfoResponse and for the maxMember read by
			// SetupGuildInformation, so both of those need this reply to have arrived first.
			m_getCommonGuildInfoResponse = res.responseObject as Zentenix.ProtocolService.GetCommonGuildInfo.Response;
			// Status 0 is success. With the guest flag set, guest info opens for the id. Otherwise
			// id 0 means no guild and opens the top list. Any other id goes through
			// OpenInformation, which still chooses guest or own info by comparing the id with the
			// player's guild id.
			if (m_getCommonGuildInfoResponse.status == 0)
			{
				// 共通Windowに処理戻し
				if (m_requestOpenGuestGuild)
				{
					OpenInformation(m_openGuildId, true);
				}
				else
				{
					//ギルドIDなし→ギルド未所属
					if (m_openGuildId == 0)
					{
						m_topWindow.Open(null);
					}
					//ギルドIDあり→ギルド情報表示
					else
					{
						//所属ギルドをみる場合は自ギルド情報
						OpenInformation(m_openGuildId, true);
					}
				}
			}
			else
			{
				// エラーダイアログ
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)m_getCommonGuildInfoResponse.status, (_) =>
				{
					// AppUIがScene終了
					AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
					// On failure the scene removes itself only after the error dialog is
					// dismissed, and then raises onClosed with null args.
					if (appUISystem != null)
					{
						appUISystem.RemoveUIScene(this);
					}

					onClosed(this, null);
				});
			}
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public override void Update(float elapsedTime)
		{
			// Base update runs first, before the owner-information check below.
			base.Update(elapsedTime);

			// オーナー情報に遷移したらギルドBGMを止める
			var worker = SceneManager.FindWorker<OwnerInformationTeamOtherSceneWorker>();
			// The flag detects a change between frames. It is set while the owner-information
			// worker exists. On the first frame after that worker is gone, the flag is cleared
			// and, if the player belongs to a guild (guildId above 0), the guild BGM is requested
			// again.
			if (worker != null)
			{
				m_isOpenOwnerInformation = true;
			}
			else if (m_isOpenOwnerInformation)
			{ // 他に遷移した場合はBGMを流し直す
				m_isOpenOwnerInformation = false;
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId > 0)
				{
					MonoBehaviourSingleton<BgmSelector>.Instance.ChangeBgm(BgmSelector.Bgm.Guild);
				}
			}
		}

		/// <summary>
		/// ギルド情報表示
		/// </summary>
		public void OpenInformation(Int64 guild_id, bool isCloseAndSceneDestroy)
		{
			// Window arguments are the guild id and whether closing the window should end the
			// whole scene.
			object[] window_args = { guild_id, isCloseAndSceneDestroy };
			// The guest flag always wins and opens guest info in its no-recruit form. Otherwise,
			// an id different from the player's own guild id opens normal guest info, and only the
			// player's own guild opens the full information window.
			if (m_requestOpenGuestGuild)
			{
				m_informationGuestWindow.OpenNoReqruit(window_args);
			}
			else if (guild_id != MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId)
			{
				//ゲストをの場合はInformationGuestを開く
				m_informationGuestWindow.Open(window_args);
			}
			else
			{
				m_informationWindow.Open(window_args);
			}
		}

		/// <summary>
		/// ギルド一覧Open時
		/// </summary>
		void OnOpenTop(object sender, object args)
		{

		}

		/// <summary>
		/// ギルド一覧Close時
		/// </summary>
		void OnCloseTop(object sender, object args)
		{
			// args arrives as a boxed Int32 and is unboxed before the enum cast. A box of any
			// other type throws InvalidCastException.
			OwnerGuildTopWindow.CloseStatus closeStatus = (OwnerGuildTopWindow.CloseStatus)(Int32)args;
			switch (closeStatus)
			{
				// Removes the scene from the AppUI system before raising onClosed, so listeners
				// see the scene already gone.
				case OwnerGuildTopWindow.CloseStatus.ReturnPrevScene:
					// AppUIがScene終了
					AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
					if (appUISystem != null)
					{
						appUISystem.RemoveUIScene(this);
					}

					onClosed(this, args);
					break;

				// Fetches the summary for the player's own team. OnReceiveGetGuildSummaryInfo then
				// stores it and opens the own info window.
				case OwnerGuildTopWindow.CloseStatus.OpenInformation:
					{
						// ギルドサマリー取得処理
						Zentenix.ProtocolService.GetGuildSummaryInfo changeClearFlagReq = new Zentenix.ProtocolService.GetGuildSummaryInfo();
						changeClearFlagReq.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
						changeClearFlagReq.onReceiveResponse += OnReceiveGetGuildSummaryInfo;
						ProtocolManager.Request(changeClearFlagReq, timeout: -1);
					}
					break;
			}
		}

		/// <summary>
		/// ギルドサマリー受信
		/// </summary>
		private void OnReceiveGetGuildSummaryInfo(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			Zentenix.ProtocolService.GetGuildSummaryInfo.Response response =
				res.responseObject as Zentenix.ProtocolService.GetGuildSummaryInfo.Response;

			if (response.status == 0)
			{
				// The shared guildInfo is overwritten before the window opens, so the window and
				// OpenInformation's id comparison see the new guild id.
				MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = response;
				// 共通Windowに処理戻し
				object[] window_args = { MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId, true };
				m_informationWindow.Open(window_args);
			}
			else
			{
				// エラーダイアログ
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, (_) =>
				{
					// AppUIがScene終了
					AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
					if (appUISystem != null)
					{
						appUISystem.RemoveUIScene(this);
					}
					onClosed(this, null);
				});
			}
		}

		/// <summary>
		/// ギルド情報Close開始時
		/// </summary>
		void OnCloseInformationStart(object sender, object args)
		{
			// Runs when the information window starts closing. For SceneDestroy and
			// GoToExciteMatch, every other window's panel is hidden at once; the closing
			// information window itself is left alone.
			OwnerGuildInformationWindow.CloseStatus closeStatus = (OwnerGuildInformationWindow.CloseStatus)(Int32)args;
			switch (closeStatus)
			{
				case OwnerGuildInformationWindow.CloseStatus.SceneDestroy:           // テキトーに再生
				case OwnerGuildInformationWindow.CloseStatus.GoToExciteMatch:       // テキトーに再生
					m_topWindow.PanelRoot.SetActive(false);
					m_searchWindow.PanelRoot.SetActive(false);
					m_establishWindow.PanelRoot.SetActive(false);
					m_inviteSettingWindow.PanelRoot.SetActive(false);
					m_searchResultWindow.PanelRoot.SetActive(false);
					m_entryRequestWindow.PanelRoot.SetActive(false);
					m_statusCheckWindow.PanelRoot.SetActive(false);
					m_controlWindow.PanelRoot.SetActive(false);
					m_treasureBoxDetailWindow.PanelRoot.SetActive(false);
					m_informationGuestWindow.PanelRoot.SetActive(false);
					m_searchOwnerWindow.PanelRoot.SetActive(false);
					m_searchOwnerResultWindow.PanelRoot.SetActive(false);
					m_admitEntryRequestWindow.PanelRoot.SetActive(false);
					m_memberListWindow.PanelRoot.SetActive(false);
					m_inviteMenuWindow.PanelRoot.SetActive(false);
					m_gvgResultWindow.PanelRoot.SetActive(false);
					m_drumRollWindow.PanelRoot.SetActive(false);
					m_admitInviteWindow.PanelRoot.SetActive(false);
					break;
			}
		}

		/// <summary>
		/// ギルド共通情報取得
		/// </summary>
		public Zentenix.ProtocolService.GetCommonGuildInfo.Response GetCommonGuildInfoResponse()
		{
			return m_getCommonGuildInfoResponse;
		}

		/// <summary>
		/// ギルド情報Open時
		/// </summary>
		void OnOpenInformation(object sender, object args)
		{
			// While own-guild info is open, posts false cues to hide the town camera and root,
			// each only when its PrefsManager switch is on. Dispose posts true for the same
			// switches.
			if (MonoBehaviourSingleton<CueManager>.IsExist)
			{
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
				{
					MonoBehaviourSingleton<CueManager>.Instance.Post(
							new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false), null);
				}
				if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
				{
					MonoBehaviourSingleton<CueManager>.Instance.Post(
							new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false), null);
				}
			}
		}

		/// <summary>
		/// ギルド情報Close時
		/// </summary>
		void OnCloseInformation(object sender, object args)
		{
			OwnerGuildInformationWindow.CloseStatus closeStatus = (OwnerGuildInformationWindow.CloseStatus)(Int32)args;
			// The enum's zero value means the window closed without leaving the scene, so nothing
			// is removed and no event is raised.
			if (closeStatus == default(OwnerGuildInformationWindow.CloseStatus))
			{
				return;
			}

			// AppUIがScene終了
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			// The scene is removed for every nonzero status, including any status that has no case
			// in the switch below.
			if (appUISystem != null)
			{
				appUISystem.RemoveUIScene(this);
			}

			// Picks which close event to raise from the status. Statuses without a case only
			// remove the scene.
			switch (closeStatus)
			{
				case OwnerGuildInformationWindow.CloseStatus.GoToExciteMatch:
					onClosedAndGoToExciteMatch(this, args);
					break;

				case OwnerGuildInformationWindow.CloseStatus.SceneDestroy:
					onClosed(this, args);
					break;

				case OwnerGuildInformationWindow.CloseStatus.OpenEventAllStars:
					onClosedAndGoToEventAllStars(this, args);
					break;
			}
		}

		/// <summary>
		/// ギルド情報Open時
		/// </summary>
		void OnOpenInformationGuest(object sender, object args)
		{
			
		}

		/// <summary>
		/// ギルド情報Close開始時
		/// </summary>
		void OnCloseInformationGuestStart(object sender, object args)
		{
			// Same hiding as OnCloseInformationStart, but here the own info window is hidden in
			// place of the guest one, and only SceneDestroy triggers it.
			OwnerGuildInformationGuestWindow.CloseStatus closeStatus = (OwnerGuildInformationGuestWindow.CloseStatus)(Int32)args;
			switch (closeStatus)
			{
				case OwnerGuildInformationGuestWindow.CloseStatus.SceneDestroy:
					//テキトーに再生
					m_topWindow.PanelRoot.SetActive(false);
					m_searchWindow.PanelRoot.SetActive(false);
					m_establishWindow.PanelRoot.SetActive(false);
					m_inviteSettingWindow.PanelRoot.SetActive(false);
					m_searchResultWindow.PanelRoot.SetActive(false);
					m_entryRequestWindow.PanelRoot.SetActive(false);
					m_statusCheckWindow.PanelRoot.SetActive(false);
					m_controlWindow.PanelRoot.SetActive(false);
					m_treasureBoxDetailWindow.PanelRoot.SetActive(false);
					m_informationWindow.PanelRoot.SetActive(false);
					m_searchOwnerWindow.PanelRoot.SetActive(false);
					m_searchOwnerResultWindow.PanelRoot.SetActive(false);
					m_admitEntryRequestWindow.PanelRoot.SetActive(false);
					m_memberListWindow.PanelRoot.SetActive(false);
					m_inviteMenuWindow.PanelRoot.SetActive(false);
					m_gvgResultWindow.PanelRoot.SetActive(false);
					m_drumRollWindow.PanelRoot.SetActive(false);
					m_admitInviteWindow.PanelRoot.SetActive(false);
					break;
			}
		}

		/// <summary>
		/// ギルド情報Close時
		/// </summary>
		void OnCloseInformationGuest(object sender, object args)
		{
			OwnerGuildInformationGuestWindow.CloseStatus closeStatus = (OwnerGuildInformationGuestWindow.CloseStatus)(Int32)args;
			switch (closeStatus)
			{
				case OwnerGuildInformationGuestWindow.CloseStatus.SceneDestroy:
					{
						// AppUIがScene終了
						AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
						if (appUISystem != null)
						{
							appUISystem.RemoveUIScene(this);
						}
						// Unlike the other close paths, this one checks for a subscriber before
						// raising onClosed.
						if (onClosed != null)
						{
							onClosed(this, args);
						}
					}
					break;

				// GoToInformation fetches the summary again with the player's team id, and then
				// opens the own info window through OnReceiveGetGuildSummaryInfo.
				case OwnerGuildInformationGuestWindow.CloseStatus.GoToInformation:
					{
						// ギルドサマリー取得処理
						Zentenix.ProtocolService.GetGuildSummaryInfo changeClearFlagReq = new Zentenix.ProtocolService.GetGuildSummaryInfo();
						changeClearFlagReq.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
						changeClearFlagReq.onReceiveResponse += OnReceiveGetGuildSummaryInfo;
						ProtocolManager.Request(changeClearFlagReq, timeout: -1);
					}
					break;
			}
		}

		/// <summary>
		/// Returns the window field for a type. The result is null if that panel was not found in
		/// InitializeUI or if the type has no case.
		/// </summary>
		public AppUIWindow GetWindow(WindowType type)
		{
			AppUIWindow window = null;

			switch (type)
			{
				case WindowType.Top:				window = m_topWindow;				break;
				case WindowType.Search:				window = m_searchWindow;			break;
				case WindowType.Establish:			window = m_establishWindow;			break;
				case WindowType.InviteSetting:		window = m_inviteSettingWindow;		break;
				case WindowType.SearchResult:		window = m_searchResultWindow;		break;
				case WindowType.EntryRequest:		window = m_entryRequestWindow;		break;
				case WindowType.StatusCheck:		window = m_statusCheckWindow;		break;
				case WindowType.Information:		window = m_informationWindow;		break;
				case WindowType.Control:			window = m_controlWindow;			break;
				case WindowType.TreasureBoxDetail:	window = m_treasureBoxDetailWindow;	break;
				case WindowType.InformationGuest:	window = m_informationGuestWindow;	break;
				case WindowType.SearchOwner:		window = m_searchOwnerWindow;		break;
				case WindowType.SearchOwnerResult:	window = m_searchOwnerResultWindow;	break;
				case WindowType.AdmitEntryRequest:	window = m_admitEntryRequestWindow;	break;
				case WindowType.MemberList:			window = m_memberListWindow;		break;
				case WindowType.InviteMenu:			window = m_inviteMenuWindow;		break;
				case WindowType.GvGResult:			window = m_gvgResultWindow;			break;
				case WindowType.DrumRoll:			window = m_drumRollWindow;			break;
				case WindowType.AdmitInvite:		window = m_admitInviteWindow;		break;
			}

			return window;
		}

		/// <summary>
		/// Returns the live table, not a copy, so a caller that edits it changes what SetPlayTime
		/// shows.
		/// </summary>
		public Dictionary<int, string> GetSearchPlayTimeDictionary()
		{
			return m_dicSearchPlayTimeText;
		}

		public Dictionary<int, string>	GetControlPlayTime1Dictionary()
		{
			return m_dicControlPlayTime1Text;
		}
		public Dictionary<int, string>	GetControlPlayTime2Dictionary()
		{
			return m_dicControlPlayTime2Text;
		}

		public Dictionary<int, string> GetSearchGuildMemberNumDictionary()
		{
			return m_dicSearchGuildMemberText;
		}

		/// <summary>
		/// Hides every icon first, so exactly one icon or none ends up visible. None leaves all
		/// hidden. Any other status must be a key, or the indexer throws KeyNotFoundException.
		/// </summary>
		public void SetFollowStatusIcon( Dictionary<CommonDefine.FollowStatus, GameObject> dicFollowStatusIcon, CommonDefine.FollowStatus followStatus )
		{
			foreach( GameObject obj in dicFollowStatusIcon.Values )
			{
				obj.SetActive(false);
			}

			if( followStatus == CommonDefine.FollowStatus.None )
			{
				return;
			}

			dicFollowStatusIcon[followStatus].SetActive(true);
		}

		/// <summary>
		/// More lenient than the other icon setters: null entries are skipped, and a status that is
		/// not a key leaves every icon hidden instead of throwing.
		/// </summary>
		public void SetAdmitSettingIcon( Dictionary<Int32, GameObject> dicAdmitSettingIcon, Int32 admitSettingStatus )
		{
			foreach( GameObject obj in dicAdmitSettingIcon.Values )
			{
				if( obj != null )
				{
					obj.SetActive(false);
				}
			}

			if( dicAdmitSettingIcon.ContainsKey( admitSettingStatus ) )
			{
				dicAdmitSettingIcon[admitSettingStatus].SetActive(true);
			}
		}

		/// <summary>
		/// eventPlayStyleStatus must be a key of the given table, or the indexer throws
		/// KeyNotFoundException after all icons have already been hidden.
		/// </summary>
		public void SetEventPlayStyleIcon( Dictionary<int, GameObject> dicEventPlayStyleIcon, Int32 eventPlayStyleStatus )
		{
			foreach( GameObject obj in dicEventPlayStyleIcon.Values )
			{
				obj.SetActive(false);
			}

			dicEventPlayStyleIcon[eventPlayStyleStatus].SetActive(true);
		}

		/// <summary>
		/// Same rule as the event setter: bbsStyleStatus must be a key, or the lookup throws.
		/// </summary>
		public void SetBBSStyleIcon( Dictionary<Int32, GameObject> dicBBSStyleIcon, Int32 bbsStyleStatus )
		{
			foreach( GameObject obj in dicBBSStyleIcon.Values )
			{
				obj.SetActive(false);
			}

			dicBBSStyleIcon[bbsStyleStatus].SetActive(true);
		}

		/// <summary>
		/// Both overloads read the search play-time table, which holds every active-time key
		/// including 0. An index outside the specs throws KeyNotFoundException.
		/// </summary>
		public void SetPlayTime( UILabel label, Int32 playTimeIndex )
		{
			label.text = m_dicSearchPlayTimeText[playTimeIndex];
		}

		public void SetPlayTime( AppUILabel label, Int32 playTimeIndex )
		{
			label.Text = m_dicSearchPlayTimeText[playTimeIndex];
		}
		/// <summary>
		/// Reads the member-count table built in InitializeUI, so a valid index runs from 0 to
		/// MaxMember - 1.
		/// </summary>
		public void SetGuildMember( AppUILabel label, Int32 guildMemberIndex )
		{
			label.Text = m_dicSearchGuildMemberText[guildMemberIndex];
		}

		/// <summary>
		/// Example: five icons with gardeLevel 3 give icons 1 to 3 the grade sprite and visible,
		/// and icons 4 and 5 hidden. The count is by list position, so a star missing from the list
		/// shifts the ones after it.
		/// </summary>
		public void SetGradeIcon(List<GameObject> gradeIconList, int grade, int gardeLevel)
		{
			int index = 1;
			foreach (GameObject icon in gradeIconList)
			{
				if (index <= gardeLevel)
				{
					// sprite変更
					UISprite sp = icon.GetComponent<UISprite>();
					// grade is cast to CommonDefine.Grade, and only Bronze, Silver and Gold have
					// sprites; any other value throws on lookup.
					sp.spriteName = m_dicGradeSpriteName[(CommonDefine.Grade)grade];
					icon.SetActive(true);
				}
				else
				{
					icon.SetActive(false);
				}
				index++;
			}
		}

		/// <summary>
		/// Unpacks a GuildTeamInfo into the field-by-field overload. playStyle.activeTimes must
		/// hold at least two entries, because indexes 0 and 1 are read.
		/// </summary>
		public UITeamName SetupOwnerInformation(
				GameObject item,
				Zentenix.ProtocolService.Param.GuildTeamInfo teamInfo)
		{
			return SetupOwnerInformation(
				item, 
				teamInfo.logo, 
				teamInfo.teamId, 
				teamInfo.ownerName,
				teamInfo.name, 
				teamInfo.ownerLevel,
				teamInfo.lastAccesSec,
				teamInfo.comment, 
				teamInfo.followStatus, 
				teamInfo.grade, 
				teamInfo.gradeLevel, 
				teamInfo.leagueRank, 
				teamInfo.playStyle.eventDegree, 
				teamInfo.playStyle.chatStyle, 
				teamInfo.playStyle.activeTimes[0],
				teamInfo.playStyle.activeTimes[1]);
		}

		/// <summary>
		/// Fills one owner row through child paths under item. Labels and the logo are set only
		/// when their child exists, while the icon groups always go through their setters. Returns
		/// the UITeamName on the owner name label, or null when that label is absent.
		/// </summary>
		public UITeamName SetupOwnerInformation(
				GameObject item,
				int teamLogo,
				Int64 teamId,
				string ownerName,
				string teamName,
				Int32 level,
				Int64 lastAccessSec,
				string comment,
				Int32 follow,
				Int32 grade,
				Int32 gradeLevel,
				Int32 classRank,
				Int32 eventPlayStyle,
				Int32 bbsStyle,
				Int32 playTime1,
				Int32 playTime2)
		{
			GameObject go;
			UILabel uiLabel;

			UITeamName uiLinkName = null;

			// ロゴ
			if ((go = UnityExtention.FindChildPath(item, "Team_Logo")) != null)
			{
				UITexture uiTextue = go.GetComponent<UITexture>();
				if (uiTextue != null)
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(uiTextue, teamLogo, false);
				}
			}
			// オーナー名
			if ((go = UnityExtention.FindChildPath(item, "Label_Owner_Name")) != null)
			{
				// An existing UITeamName is reused and a new one is added only when missing, so
				// setting up a recycled row again does not stack components.
				uiLinkName = go.GetComponent<UITeamName>();
				if( uiLinkName == null )
				{
					uiLinkName = go.AddComponent<UITeamName>();
				}
				if( uiLinkName != null )
				{
					uiLinkName.Set(ownerName, teamId, true);
				}
				uiLinkName.labelTeamName.NoLocalize();
			}
			// Lv
			if( (go = UnityExtention.FindChildPath(item, "Label_Owner_Lv")) != null )
			{
				uiLabel = go.GetComponent<UILabel>();
				if( uiLabel != null )
				{
					// 外部定義のフォーマット
					Dictionary<TextWildCard, string> dicReplaceText = new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.E_OWNER_CELL_LV_LV, level.ToString() }
					};
					// The level goes into an external text template through the E_OWNER_CELL_LV_LV
					// wildcard; NoLocalize then keeps the filled text from being replaced.
					uiLabel.text = GetText(TextId.GUILD_OWNER_LIST_CELL_LV, dicReplaceText);
					uiLabel.NoLocalize();
				}
			}

			// チーム名
			if( (go = UnityExtention.FindChildPath(item, "Label_Team_Name")) != null )
			{
				uiLabel = go.GetComponent<UILabel>();
				if( uiLabel != null )
				{
					uiLabel.text = teamName;
					uiLabel.NoLocalize();
				}
			}
			// 最終ログイン
			if ( (go = UnityExtention.FindChildPath(item, "Label_Last_Login")) != null )
			{
				uiLabel = go.GetComponent<UILabel>();
				if( uiLabel != null )
				{
					// TextManager turns the seconds value into the displayed last-login text.
					uiLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetLastLoginString(lastAccessSec);
					uiLabel.NoLocalize();
				}
			}

			// 一言コメント
			if ( (go = UnityExtention.FindChildPath(item, "Comment/Label_Last_Login")) != null )
			{
				uiLabel = go.GetComponent<UILabel>();
				if( uiLabel != null )
				{
					uiLabel.text = comment;
					uiLabel.NoLocalize();
				}
			}

			// status
			Dictionary<CommonDefine.FollowStatus, GameObject> statusIcon = new Dictionary<CommonDefine.FollowStatus, GameObject>();
			// All three follow icons are registered. A status of None hides them all, and any
			// status that was not registered throws.
			statusIcon.Add(CommonDefine.FollowStatus.Follow, UnityExtention.FindChildPath(item, "Icon/Follow"));
			statusIcon.Add(CommonDefine.FollowStatus.Follwer, UnityExtention.FindChildPath(item, "Icon/Follower"));
			statusIcon.Add(CommonDefine.FollowStatus.FollowMutual, UnityExtention.FindChildPath(item, "Icon/Follow_mutual"));
			SetFollowStatusIcon(statusIcon, (CommonDefine.FollowStatus)follow);

			// grade
			List<GameObject> gardeIcon = new List<GameObject>();
			// Collects up to five star objects in order. Stars that are missing are simply left
			// out of the list.
			for (int i = 1; i <= 5; i++)
			{

				GameObject icon = UnityExtention.FindChildPath(item, "Owner_Grade/Icon_Star_" + i);
				if (icon != null)
				{
					gardeIcon.Add(icon);
				}
			}
			SetGradeIcon(gardeIcon, grade, gradeLevel);

			// LeagueRank
			if ( (go = UnityExtention.FindChildPath(item, "Icon_Class")) != null )
			{
				UISprite uiSprite = go.GetComponent<UISprite>();
				// classRank is cast to CommonDefine.League and must be one of D to SS in
				// m_dicLeageRankLogoName, or the lookup throws.
				uiSprite.spriteName = m_dicLeageRankLogoName[(CommonDefine.League)classRank];
			}

			// playstyle
			// イベントプレイスタイル
			Dictionary<Int32, GameObject> eventPlayStyleIcon = new Dictionary<int, GameObject>();
			// Key 0 is included for owner rows. Keys 2 and 3 point at Style_3 and Style_2,
			// matching the swapped EVENT_3 and EVENT_2 texts in the play-style tables.
			eventPlayStyleIcon.Add(0, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_0"));
			eventPlayStyleIcon.Add(1, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_1"));
			eventPlayStyleIcon.Add(2, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_3"));
			eventPlayStyleIcon.Add(3, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_2"));
			eventPlayStyleIcon.Add(4, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_4"));

			SetEventPlayStyleIcon(eventPlayStyleIcon, eventPlayStyle);

			// チャットスタイル
			Dictionary<Int32, GameObject> bbsStyleIcon = new Dictionary<int, GameObject>();
			// Chat-style icons for keys 0 to 3; a bbsStyle outside that range throws in
			// SetBBSStyleIcon.
			bbsStyleIcon.Add(0, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_0"));
			bbsStyleIcon.Add(1, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_1"));
			bbsStyleIcon.Add(2, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_2"));
			bbsStyleIcon.Add(3, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_3"));

			SetBBSStyleIcon(bbsStyleIcon, bbsStyle);
			// 活動時間
			GameObject labelTime1 = UnityExtention.FindChildPath(item, "Playstyle/Activity_Time/Label_Time_1");
			if (labelTime1 != null)
			{
				uiLabel = labelTime1.GetComponent<UILabel>();
				if (uiLabel != null)
				{
					// SetPlayTime reads the search table, so an active time of 0 is valid here.
					SetPlayTime(uiLabel, playTime1);
					uiLabel.NoLocalize();
				}
			}

			GameObject labelTime2 = UnityExtention.FindChildPath(item, "Playstyle/Activity_Time/Label_Time_2");
			if (labelTime2 != null)
			{
				uiLabel = labelTime2.GetComponent<UILabel>();
				if (uiLabel != null)
				{
					SetPlayTime(uiLabel, playTime2);
					uiLabel.NoLocalize();
				}
			}

			return uiLinkName;
		}

		/// <summary>
		/// Unpacks a GuildInfo into the full overload. It reads maxMember from the stored
		/// common-info reply, so it needs Start's reply first, and it needs at least one subscribe
		/// type and two active times.
		/// </summary>
		public void SetupGuildInformation(
				GameObject item,
				Zentenix.ProtocolService.Param.GuildInfo guildInfo,
				string comment,
				bool useUIGuildName = true)
		{
			// Only the first subscribe type decides which admit icon is shown.
			Int32 admitSettings = guildInfo.playStyle.subscribeTypes[0];

			SetupGuildInformation(
				item, 
				guildInfo.leaderTeamLogo, 
				guildInfo.guildId, 
				guildInfo.leaderTeamId,
				guildInfo.guildName, 
				guildInfo.leaderOwnerName, 
				guildInfo.memberCount, 
				m_getCommonGuildInfoResponse.maxMember, 
				admitSettings, 
				guildInfo.playStyle.eventDegree, 
				guildInfo.playStyle.chatStyle, 
				guildInfo.playStyle.activeTimes[0], 
				guildInfo.playStyle.activeTimes[1], 
				comment,
				useUIGuildName);
		}

		/// <summary>
		/// Fills one guild row through child paths under item. Each label is set only when its
		/// child exists. The style icon tables here have no key 0, unlike the owner version.
		/// </summary>
		public void SetupGuildInformation(
			GameObject item, 
			int teamLogo,
			Int64 guildId,
			Int64 teamId, 
			string guildName, 
			string leaderName, 
			Int32 memberNum, 
			Int32 memberMax, 
			Int32 admitSetting, 
			Int32 eventPlayStyle, 
			Int32 bbsStyle, 
			Int32 playTime1, 
			Int32 playTime2, 
			string guildComment,
			bool useUIGuildName)
		{
			GameObject go;

			// ロゴ
			if( ( go = UnityExtention.FindChildPath(item,"Team_Logo") ) != null )
			{
				UITexture uiTextue = go.GetComponent<UITexture>();
				// Unlike SetupOwnerInformation, this version also checks that a TeamLogoManager
				// exists before setting the logo.
				if( uiTextue != null && MonoBehaviourSingleton<TeamLogoManager>.IsExist )
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( uiTextue, teamLogo, false );
				}
			}

			// ギルド名
			if( ( go = UnityExtention.FindChildPath(item,"Label_Guild_Name") ) != null )
			{
				// With useUIGuildName the name gets a UIGuildName component tied to the guild id,
				// reused or added; otherwise only the plain label text is set.
				if (useUIGuildName)
				{
					UIGuildName uiLinkName = go.GetComponent<UIGuildName>();
					if (uiLinkName == null)
					{
						uiLinkName = go.AddComponent<UIGuildName>();
					}
					if (uiLinkName != null)
					{
						uiLinkName.Set(guildName, guildId, true);
						uiLinkName.labelGuildName.NoLocalize();
					}
				}
				else
				{
					UILabel uiNameLabel = go.GetComponent<UILabel>();
					if (uiNameLabel != null)
					{
						uiNameLabel.text = guildName;
					}		
				}
			}

			// 団長
			if( ( go = UnityExtention.FindChildPath( item, "Label_Leader_Name") ) != null )
			{
				UITeamName uiLinkName = go.GetComponent<UITeamName>();
				if( uiLinkName == null )
				{
					uiLinkName = go.AddComponent<UITeamName>();
				}
				if( uiLinkName != null )
				{
					uiLinkName.Set( leaderName, teamId, true );
					uiLinkName.labelTeamName.NoLocalize();
				}
			}
			// メンバー人数
			if( ( go = UnityExtention.FindChildPath(item,"Label_Member") ) != null )
			{
				// Member count and maximum fill the two wildcards of the list-cell template; for
				// example, 12 and 30 fill them as 12 and 30.
				Dictionary<TextWildCard,string> dicReplaceText = new Dictionary<TextWildCard,string>
				{
					{ TextWildCard.OWNERGUILD_MEMBER_MAX, memberNum.ToString() },
					{ TextWildCard.OWNERGUILD_CATEGORY_MEMBER_MAX, memberMax.ToString() }
				};

				UILabel uiLabel =go.GetComponent<UILabel>();
				if( uiLabel != null )
				{
					uiLabel.text = GetText(TextId.GUILD_LIST_CELL_MEMBER, dicReplaceText );
					uiLabel.NoLocalize();
				}
			}
			// 勧誘設定
			if( admitSetting >= 0 )
			{
				// A negative admitSetting skips this block and leaves the subscription icons as
				// they were. Each object is registered only when its name matches: Style_2 under
				// key 0 (Admit), Style_1 under 1 (Auto) and Style_3 under 2 (NoRecruit).
				Dictionary<Int32, GameObject> subscribeTypes = new Dictionary<Int32, GameObject>();
				go = UnityExtention.FindChildPath(item,"Playstyle/Subscription_Settings/Style_1");
				if( go.name == "Style_1" )
				{
					subscribeTypes.Add( 1, go );
				}

				go = UnityExtention.FindChildPath(item,"Playstyle/Subscription_Settings/Style_2");
				if( go.name == "Style_2" )
				{
					subscribeTypes.Add( 0, go );
				}

				go = UnityExtention.FindChildPath(item,"Playstyle/Subscription_Settings/Style_3");
				if( go.name == "Style_3" )
				{
					subscribeTypes.Add( 2, go );
				}
					
				SetAdmitSettingIcon( subscribeTypes, admitSetting );
			}

			// 各スタイル
			// イベントプレイスタイル
			Dictionary<int, GameObject> eventPlayStyleIcon = new Dictionary<int, GameObject>();
			// No key 0 here, so guild data must carry an eventPlayStyle from 1 to 4, or
			// SetEventPlayStyleIcon's lookup throws.
			eventPlayStyleIcon.Add(1, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_1"));
			eventPlayStyleIcon.Add(2, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_3"));
			eventPlayStyleIcon.Add(3, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_2"));
			eventPlayStyleIcon.Add(4, UnityExtention.FindChildPath(item, "Playstyle/Event/Style_4"));

			SetEventPlayStyleIcon(eventPlayStyleIcon, eventPlayStyle);

			// チャットスタイル
			Dictionary<Int32, GameObject> bbsStyleIcon = new Dictionary<int, GameObject>();
			// Likewise, chat styles for guilds must be 1 to 3.
			bbsStyleIcon.Add(1, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_1"));
			bbsStyleIcon.Add(2, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_2"));
			bbsStyleIcon.Add(3, UnityExtention.FindChildPath(item, "Playstyle/BBS/Style_3"));

			SetBBSStyleIcon(bbsStyleIcon, bbsStyle);

			// 活動時間
			GameObject labelTime1 = UnityExtention.FindChildPath(item, "Playstyle/Activity_Time/Label_Time_1");
			if (labelTime1 != null)
			{
				UILabel uiLabel = labelTime1.GetComponent<UILabel>();
				if (uiLabel != null)
				{
					SetPlayTime(uiLabel, playTime1);
					uiLabel.NoLocalize();
				}
			}

			GameObject labelTime2 = UnityExtention.FindChildPath(item, "Playstyle/Activity_Time/Label_Time_2");
			if (labelTime2 != null)
			{
				UILabel uiLabel = labelTime2.GetComponent<UILabel>();
				if (uiLabel != null)
				{
					SetPlayTime(uiLabel, playTime2);
					uiLabel.NoLocalize();
				}
			}

			// A null comment leaves the introduction label untouched, so callers can pass null to
			// keep the text already there.
			if (guildComment != null)
			{
				// 一言コメント(非表示の可能性もある)
				if ((go = UnityExtention.FindChildPath(item, "Introduction/Label_Comment")) != null)
				{
					UILabel uiLabel = go.GetComponent<UILabel>();
					if (uiLabel != null)
					{
						uiLabel.text = guildComment;
					}
				}
			}
		}

		/// <summary>
		/// ギルド-加入制限取得
		/// </summary>
		public void RequestGetGuildSubscriptionLimit(Int64 teamId)
		{
			// 加入制限取得処理
			var request = new Zentenix.ProtocolService.GetGuildSubscriptionLimit();
			// The reply goes to OnReceiveGetGuildSubscriptionLimit, which only shows dialogs and
			// changes no state here.
			request.request.teamId = teamId;
			request.onReceiveResponse += OnReceiveGetGuildSubscriptionLimit;
			ProtocolManager.Request(request, timeout: -1);
		}

		/// <summary>
		/// 加入制限受信
		/// </summary>
		void OnReceiveGetGuildSubscriptionLimit(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			// A reply of another type or a null reply is dropped without any dialog.
			var response = res.responseObject as Zentenix.ProtocolService.GetGuildSubscriptionLimit.Response;
			if (response == null)
			{
				return;
			}

			// E_GUILD_JOIN_RESTRICTION counts as a valid answer just like 0, so limitType decides
			// which dialog appears. Any other status shows the generic error dialog.
			if (response.status == 0
					|| response.status == (int)Zentenix.Define.ErrorCode.StatusCode.E_GUILD_JOIN_RESTRICTION)
			{
				// The restriction dialog shows limitTime exactly as received, together with the
				// E_GUILD_JOIN_RESTRICTION code number, in the body text.
				if (response.limitType == (int)JoinLimit.Limit)
				{
					Dictionary<TextWildCard, string> dicReplaceText = new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.OWNERGUILD_LIMIT_DATE, response.limitTime },
						{ TextWildCard.E_COMMON_STATUS_CODE, ((int)Zentenix.Define.ErrorCode.StatusCode.E_GUILD_JOIN_RESTRICTION).ToString() }
					};
					string caption = GetText(TextId.FUNC_WARNING_CAPTION);
					string body = GetText(TextId.E_GUILD_JOIN_RESTRICTION, dicReplaceText);
					string close = GetText(TextId.COMM_OK);
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
						caption,
						body,
						close);
				}
				else if (response.limitType == (int)JoinLimit.NoLimit)
				{
					// 制限確認に成功しました
					MonoBehaviourSingleton<SystemDialogManager>.Instance.
						ShowStatusErrorDialog(Zentenix.Define.ErrorCode.StatusCode.E_GUILD_JOIN_RESTRICTION_OK);
				}
			}
			else
			{
				// エラーダイアログ（API自体のエラー時）
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
			}
		}
	}
}
