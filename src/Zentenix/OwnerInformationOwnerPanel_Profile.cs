/*
 * Shows a baseball team owner's profile from a server response and lets the viewer edit their own
 * owner name, team name, comment, logo, hometown, fan team and uniforms; it also handles follow,
 * follower release, ID copy and guild invite actions. Start hooks the panel's buttons and puts
 * every edit control into a disabled starting state. Setup must then run with the profile and
 * guild summary responses before CreateModel, Enable or the edit buttons are used, because they
 * all read the parameter it fills. Editing works on the parameter object: Change Profile
 * deep-copies it into parameter_backup, each change sets is_chnage and enables Decide, and either
 * cancel path copies the backup back. Results from the uniform and logo editor scene come back as
 * OwnerInformation cues, and Decide sends an update request whose successful reply ends edit mode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using CommonDefine = Zentenix.Define.CommonDefine;
using ErrorCode = Zentenix.Define.ErrorCode;
using Multilingual = Zentenix;

namespace Zentenix
{
	/// <summary>
	/// Registered as a receiver on the OwnerInformation cue stream in Start, so cues reach
	/// OnReceivedCue; OnDestroy removes the registration.
	/// </summary>
	public class OwnerInformationOwnerPanel_Profile : UIElement, ICueReceiverBase, ICueReceiver<OwnerInformationCue>
	{
		#region UI部品型定義
		/// <summary>
		/// Inspector references to the editable parts of the panel. Start overwrites the three
		/// AppUIInput fields and the guild logo, guild label and invite button whenever the
		/// matching child path is found.
		/// </summary>
		[Serializable]
		public class WidgetCollection
		{
			public GameObject teamLogoPlace;
			public UILabel labelHomeTown;
			public UILabel labelFanTeam;

			public AppUIInput inputOwnerName;
			public AppUIInput inputTeamName;
			public AppUIInput inputComment;

			public UIButton buttonChangeProfile;
			public UIButton buttonDecide;
			public UIButton buttonCancel;

			public UIButton buttonChangeOwnerName;
			public UIButton buttonChangeTeamName;
			public UIButton buttonChangeComment;
			public UIButton buttonChangeTeamLogo;
			public UIButton buttonChangeHomeTown;
			public UIButton buttonChangeFanTeam;
			public UIButton buttonChangeUniform;

			public UIButton buttonDecideHomeTown;
			public UIButton buttonCancelHomeTown;

			public UIButton buttonDecideFanTeam;
			public UIButton buttonCancelFanTeam;

			public UIButton buttonCopy;

			public UIDrumrollWindow drumrollHomeTown;
			public UIDrumrollWindow drumrollFanTeam;

			public UIButton buttonFollow;
			public UIButton buttonOutFollow;
			public UIButton buttonOutFollower;

			/// <summary>
			/// Played forward when edit mode starts, and in reverse whenever edit mode ends through
			/// cancel, the confirm window's OK or a successful update.
			/// </summary>
			public UIPlayTween playTweenEditButton;

			public UITexture textureGuildTeamLogo;
			public UILabel labelGuildName;
			public UIButton buttonInvite;
		}

		/// <summary>
		/// Read-only labels and the 3D preview stage. The model positions become the parents of the
		/// preview characters, and the load icon positions host the spinner shown while each model
		/// is built.
		/// </summary>
		[Serializable]
		public class DispCollection
		{
			public UISprite spriteLeagueRank;

			public UILabel labelOwnerLevel;
			public UILabel labelFllowNum;
			public UILabel labelFllowerNum;
			public UILabel labelCarrierSeason;
			public UILabel labelPennantVictory;
			public UILabel labelPlayerNum;
			public UILabel labelManagerNum;
			public UILabel labelTeamInfoID;
			public UILabel labelLogin;

			public GameObject modelPositionHome;
			public GameObject modelPositionVisitor;
			public GameObject modelLoadIconPositionHome;
			public GameObject modelLoadIconPositionVisitor;
			public Light lightModel;
			public Camera cameraModel;

			/// <summary>
			/// Its layer is switched between UI2 and UI1 around the error dialogs raised by Decide
			/// and by the update reply.
			/// </summary>
			public GameObject goSidePanel;
			public GameObject goBG;

			/// <summary>
			/// setFollowIcon keeps at most one of these three icons active, or none for NPC and own
			/// profiles.
			/// </summary>
			public GameObject goMutulFollow;
			public GameObject goFollow;
			public GameObject goFollower;
		}

		/// <summary>
		/// Told when edit mode starts and ends. common also receives requestClose when the panel
		/// closes with no pending change or after a confirmed discard.
		/// </summary>
		[Serializable]
		public class SidePanelCollection
		{
			public OwnerInformationSidePanel				common;
			public OwnerInformationSidePanel_Owner			owner;
		}

		/// <summary>
		/// In OnClick the two OK buttons only play a click sound; nothing in this class activates
		/// these objects or plays the tween.
		/// </summary>
		[Serializable]
		public class CautionWindow
		{
			public GameObject goFollowLimit;
			public GameObject goFollowerLimit;
			public UIButton buttonFollowLimitOk;
			public UIButton buttonFollowerLimitOk;
			public UIPlayTween tweenCautionWindow;
		}

		/// <summary>
		/// Confirmation shown before edits are thrown away. isMainClick records which path opened
		/// it: false from the panel's own Cancel button, true from the ClickMainProfileEdit cue. On
		/// OK, OnClick reads it to decide whether to close the side panel as well.
		/// </summary>
		[Serializable]
		public class CancelWindow
		{
			public bool isMainClick;
			public GameObject goWindow;
			public UIButton buttonOk;
			public UIButton buttonCancel;

			private const int TweenGroupOpen = 3;
			private const int TweenGroupClose = 4;

			/// <summary>
			/// Plays only the first child UIPlayTween whose group is TweenGroupOpen, reset to its
			/// start so it can replay. If no tween has that group nothing animates, but isMainClick
			/// is still stored.
			/// </summary>
			public void Open(bool is_main_click)
			{
				isMainClick = is_main_click;
				UIPlayTween[] buff = goWindow.GetComponentsInChildren<UIPlayTween> ();
				foreach (var it in buff) {
					if (it.tweenGroup == TweenGroupOpen) {
						NGUIExtensions.ResetToBeginning (it);
						it.Play (true);
						break;
					}
				}			
			}

			/// <summary>
			/// Uses the same search as Open but with TweenGroupClose. isMainClick is kept, so the
			/// OK handler can still read it after closing the window.
			/// </summary>
			public void Close()
			{
				UIPlayTween[] buff = goWindow.GetComponentsInChildren<UIPlayTween> ();
				foreach (var it in buff) {
					if (it.tweenGroup == TweenGroupClose) {
						NGUIExtensions.ResetToBeginning (it);
						it.Play (true);
						break;
					}
				}
			}
		}
		#endregion

		#region パラメータクラス
		/// <summary>
		/// Editable profile values plus flags about the viewer. It is copied whole with
		/// DeepCopyUtils to take a backup and to restore one. is_chnage marks a pending edit, and
		/// it decides whether cancelling or closing asks for confirmation.
		/// </summary>
		[Serializable]
		public class Parameter
		{
			public bool is_chnage;
			public bool is_npc;
			public bool is_own;
			public OwnGuildStatus own_guild_status;
			public UserGuildStatus user_guild_status;
			/// <summary>
			/// Id of the viewed team. Setup compares it with the viewer's own team id to set
			/// is_own, and the follow, follower release and guild invite requests send it as their
			/// target.
			/// </summary>
			public long teamId;
			public int teamLogo;
			/// <summary>
			/// Shown in the label as a ten-digit string; the copy button puts the same string on
			/// the clipboard.
			/// </summary>
			public int teamInfoId;
			public int homtTownID;
			public int fanTeamID;
			public string ownerName;
			public string teamName;
			public string comment;
			/// <summary>
			/// Whenever these are placed in a list for the editor scene or the update request, home
			/// always comes first and visitor second.
			/// </summary>
			public ProtocolService.Param.UniformInfo uniform_home;
			public ProtocolService.Param.UniformInfo uniform_visi;
		}
		#endregion

		#region ギルドステータス
		/// <summary>
		/// The viewer's own role: None when the viewer's guildId is 0, Leader when the guild's
		/// leader is the viewer's team, and Mamber otherwise.
		/// </summary>
		public enum OwnGuildStatus
		{
			None,
			Mamber,
			Leader,
		};

		/// <summary>
		/// How the viewed team relates to the viewer's guild, worked out in Setup from the guild
		/// summary. None means the viewed team has no guild.
		/// </summary>
		public enum UserGuildStatus
		{
			None,
			SameGuildMember,
			SameGuildLeader,
			OtherGuildMember,
			OtherGuildLeader,
		};
		#endregion

		#region TweenGroup定義
		/// <summary>
		/// Tween groups on the TweenAlpha components of goBG: Enable plays group 2 forward and
		/// Disable plays group 3 in reverse.
		/// </summary>
		private const int TweenGroupIn  = 2;
		private const int TweenGroupOut = 3;
		#endregion

		#region フォロー上限ステータス
		/// <summary>
		/// Follow reply statuses that get a status-specific error dialog in OnRecieve_Follow. Every
		/// other nonzero status gets the generic server error dialog.
		/// </summary>
		private const int StatusFollowLimitOver   = 2902;
		private const int StatusFollowerLimitOver = 2903;
		#endregion

		#region メンバ
		public WidgetCollection			widgets;
		public DispCollection			disps;
		public SidePanelCollection		sidePanel;
		public CautionWindow			cautionWindow;
		public CancelWindow				cancelWindow;

		/// <summary>
		/// The first CoCreateModel run sets this and nothing clears it, so preview models are built
		/// only once for the life of the panel.
		/// </summary>
		private bool previewModelRequested;
		/// <summary>
		/// Handles returned by BaseballPreviewHelper.Create and released in OnDestroy. The
		/// character fields stay null until the creation callbacks fill them.
		/// </summary>
		private BaseballPreviewCharacter.Param previewParamHome;
		private BaseballPreviewCharacter.Param previewParamVisitor;
		private BaseballPreviewCharacter previewModelHome;
		private BaseballPreviewCharacter previewModelVisitor;

		/// <summary>
		/// Spinners created just before each model request. The matching creation callback or
		/// OnDestroy destroys them.
		/// </summary>
		private AppUIProcessingIcon  processingIconHome;
		private AppUIProcessingIcon  processingIconVisitor;

		/// <summary>
		/// Restoring a backup assigns a new object to this field, so code must read parameter again
		/// each time rather than hold on to an earlier reference.
		/// </summary>
		public Parameter				parameter;
		public Parameter				parameter_backup;

		/// <summary>
		/// OnReceivedCue creates this table on the first cue.
		/// </summary>
		private Cue.CallBackTable<OwnerInformationCue> callBackTable;

		/// <summary>
		/// Set in Setup from the response's premium status and passed on to the uniform editor.
		/// </summary>
		private bool isPremium;

		/// <summary>
		/// Maps the response's leagueRank to a large class icon sprite. A rank missing from this
		/// table leaves spriteLeagueRank as it was.
		/// </summary>
		private Dictionary<int, string> LeagueRankDictionary = new Dictionary<int, string>()
		{
			{ (int)Define.TeamRank.Lv_01, "UIparts_icon_class_D_big" },
			{ (int)Define.TeamRank.Lv_02, "UIparts_icon_class_C_big" },
			{ (int)Define.TeamRank.Lv_03, "UIparts_icon_class_B_big" },
			{ (int)Define.TeamRank.Lv_04, "UIparts_icon_class_A_big" },
			{ (int)Define.TeamRank.Lv_05, "UIparts_icon_class_S_big" },
			{ (int)Define.TeamRank.Lv_06, "UIparts_icon_class_SS_big" },
		};

		/// <summary>
		/// Found on the Owner_Grade child in Start, or added there if that child has none. It
		/// starts at grade 0, level 0 until Setup supplies real values.
		/// </summary>
		private OwnerGradeManager GradeManager;

		private ProtocolService.GetGuildSummaryInfo.Response m_getGuildSummaryInfoResponse;
		#endregion

		#region MonoBehaviourメソッド
		/// <summary>
		/// Wraps the three input objects found by child path, hooks the static buttons to OnClick
		/// and sets the starting state. The hometown and fan team decide and cancel buttons are not
		/// hooked here: Enable adds them and Disable removes them, so they only react while the
		/// panel is enabled.
		/// </summary>
		public void Start()
		{
			AddCueReceiver(Cue.Stream.OwnerInformation, this);

			GameObject buff;
			{		
				// When a child path is not found, the field keeps whatever the inspector assigned.
				buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Input_Owner_Name");
				if(buff != null)
				{
					widgets.inputOwnerName = new AppUIInput(buff, UIInput.KeyboardType.Default);
				}
			}
			{		
				buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Input_Team_Name");
				if(buff != null)
				{
					widgets.inputTeamName = new AppUIInput(buff, UIInput.KeyboardType.Default);
				}
			}
			{		
				buff = UnityExtention.FindChildPath(gameObject, "Profile_2/Comment/Input_Comment");
				if(buff != null)
				{		
					widgets.inputComment = new AppUIInput(buff, UIInput.KeyboardType.Default);
				}
			}

			if(widgets.buttonChangeProfile != null)	{ EventDelegate.Add(widgets.buttonChangeProfile.onClick, OnClick); }
			if(widgets.buttonDecide != null)		{ EventDelegate.Add(widgets.buttonDecide.onClick, OnClick); }
			if(widgets.buttonCancel != null)		{ EventDelegate.Add(widgets.buttonCancel.onClick, OnClick); }

			if(widgets.buttonChangeOwnerName != null)	{ EventDelegate.Add(widgets.buttonChangeOwnerName.onClick, OnClick); }
			if(widgets.buttonChangeTeamName != null)	{ EventDelegate.Add(widgets.buttonChangeTeamName.onClick, OnClick); }
			if(widgets.buttonChangeComment != null)		{ EventDelegate.Add(widgets.buttonChangeComment.onClick, OnClick); }

			if(widgets.buttonChangeTeamLogo != null)	{ EventDelegate.Add(widgets.buttonChangeTeamLogo.onClick, OnClick); }
			if(widgets.buttonChangeHomeTown != null)	{ EventDelegate.Add(widgets.buttonChangeHomeTown.onClick, OnClick); }
			if(widgets.buttonChangeFanTeam != null)		{ EventDelegate.Add(widgets.buttonChangeFanTeam.onClick, OnClick); }
			if(widgets.buttonChangeUniform != null)		{ EventDelegate.Add(widgets.buttonChangeUniform.onClick, OnClick); }

			if(widgets.buttonFollow != null)			{ EventDelegate.Add(widgets.buttonFollow.onClick, OnClick); }
			if(widgets.buttonOutFollow != null)			{ EventDelegate.Add(widgets.buttonOutFollow.onClick, OnClick); }
			if(widgets.buttonOutFollower != null)		{ EventDelegate.Add(widgets.buttonOutFollower.onClick, OnClick); }

			if(widgets.buttonCopy != null)				{ EventDelegate.Add(widgets.buttonCopy.onClick, OnClick); }

			if(cautionWindow.buttonFollowLimitOk != null)		{ EventDelegate.Add(cautionWindow.buttonFollowLimitOk.onClick, OnClick); }
			if(cautionWindow.buttonFollowerLimitOk != null)		{ EventDelegate.Add(cautionWindow.buttonFollowerLimitOk.onClick, OnClick); }

			if(cancelWindow.buttonOk != null)		{ EventDelegate.Add(cancelWindow.buttonOk.onClick, OnClick); }
			if(cancelWindow.buttonCancel != null)	{ EventDelegate.Add(cancelWindow.buttonCancel.onClick, OnClick); }


			// Only Change Profile and Copy start enabled; every control that edits the profile
			// stays disabled until Change Profile is clicked.
			if(widgets.buttonChangeProfile != null)		{ widgets.buttonChangeProfile.isEnabled = true; }
			if(widgets.buttonCopy != null)				{ widgets.buttonCopy.isEnabled = true; }

			Basic.AllowInput = true;

			if(widgets.buttonDecide != null)			{ widgets.buttonDecide.isEnabled = false; }
			if(widgets.buttonCancel != null)			{ widgets.buttonCancel.isEnabled = false; }

			if(widgets.buttonChangeOwnerName != null)	{ widgets.buttonChangeOwnerName.isEnabled = false; }
			if(widgets.buttonChangeTeamName != null)	{ widgets.buttonChangeTeamName.isEnabled = false; }
			if(widgets.buttonChangeComment != null)		{ widgets.buttonChangeComment.isEnabled = false; }

			if(widgets.buttonChangeTeamLogo != null)	{ widgets.buttonChangeTeamLogo.isEnabled = false; }
			if(widgets.buttonChangeHomeTown != null)	{ widgets.buttonChangeHomeTown.isEnabled = false; }
			if(widgets.buttonChangeFanTeam != null)		{ widgets.buttonChangeFanTeam.isEnabled = false; }
			if(widgets.buttonChangeUniform != null)		{ widgets.buttonChangeUniform.isEnabled = false; }

			if(widgets.inputOwnerName != null)			{ widgets.inputOwnerName.Enabled = false; }
			if(widgets.inputTeamName != null)			{ widgets.inputTeamName.Enabled = false; }
			if(widgets.inputComment != null)			{ widgets.inputComment.Enabled = false; }

			if(widgets.buttonOutFollow != null)		{ widgets.buttonOutFollow.gameObject.SetActive(false); widgets.buttonOutFollow.isEnabled = false; }

			// Both start empty. Setup fills parameter, and the first Change Profile click
			// overwrites the backup.
			parameter = new Parameter();
			parameter_backup = new Parameter();

			disps.cameraModel.gameObject.SetActive (true);

			previewModelRequested = false;

			// A grade manager is added when the Owner_Grade object has none, so the later
			// SetOwnerGrade calls always have a target.
			GameObject ownerGrade = UnityExtention.FindChild(gameObject, "Owner_Grade", true);
			GradeManager = ownerGrade.GetComponent<OwnerGradeManager>();
			if(GradeManager == null)
			{
				GradeManager = ownerGrade.AddComponent<OwnerGradeManager>();
			}
			GradeManager.SetOwnerGrade (0, 0);

			// The guild area starts with a hyphen as the name. Setup fills in the name and the
			// leader's logo only when the viewed team belongs to a guild.
			buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Owner_Guild/Team_Logo");
			if(buff != null)
			{
				widgets.textureGuildTeamLogo = buff.GetComponent<UITexture>();
			}

			buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Owner_Guild/Labe_Guild_Name");
			if(buff != null)
			{
				widgets.labelGuildName = buff.GetComponent<UILabel>();
				widgets.labelGuildName.text = GetText(TextId.COMM_HYPHEN);
				widgets.labelGuildName.NoLocalize();
			}

			buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Owner_Guild/Button_Guild_Leader");
			if(buff != null)
			{
				buff.SetActive(false);
			}
			buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Owner_Guild/Button_Guild_Secession ");
			if(buff != null)
			{
				buff.SetActive(false);
			}
			// The invite button goes to OnClickGuildInvite instead of the shared OnClick; Setup
			// decides whether it is shown.
			buff = UnityExtention.FindChildPath(gameObject, "Profile_1/Owner_Guild/Button_Guild_Invitation");
			if(buff != null)
			{
				widgets.buttonInvite = buff.GetComponent<UIButton>();
				if(widgets.buttonInvite != null)
				{
					EventDelegate.Add(widgets.buttonInvite.onClick, OnClickGuildInvite);
				}
			}
		}

		/// <summary>
		/// Unregisters from cues, releases both preview handles and any spinner still showing, and
		/// drops the widget groups before the base class cleans up.
		/// </summary>
		public override void OnDestroy()
		{
			// StopCoroutine with a fresh enumerator does not match the running instance, so this
			// does not halt a coroutine started by CreateModel; preview params are released below
			// regardless.
			StopCoroutine (CoCreateModel ());

			RemoveCueReceiver(this);

			BaseballPreviewHelper.Destroy (previewParamHome);
			BaseballPreviewHelper.Destroy (previewParamVisitor);
			previewParamHome = null;
			previewParamVisitor = null;
			previewModelHome = null;
			previewModelVisitor = null;

			if( processingIconHome != null ) {
				AppUIProcessingIcon.Destroy(processingIconHome);
				processingIconHome = null;
			}
			if( processingIconVisitor != null ) {
				AppUIProcessingIcon.Destroy(processingIconVisitor);
				processingIconVisitor = null;
			}

			// After this, a model creation callback that arrives late finds disps null and does
			// not position the model; it still removes its spinner.
			widgets = null;
			disps = null;
			sidePanel = null;
			cancelWindow = null;
			cautionWindow = null;

			base.OnDestroy ();
		}

		/// <summary>
		/// Every frame this advances the three inputs by the game's delta time, moves focus between
		/// them on Tab, and copies the UI camera's blur onto the model camera.
		/// </summary>
		private void Update()
		{
			if(widgets.inputComment != null)
			{
				widgets.inputComment.Update(Yto3Time.deltaTime);
			}

			if(widgets.inputOwnerName != null)
			{
				widgets.inputOwnerName.Update(Yto3Time.deltaTime);
			}

			if(widgets.inputTeamName != null)
			{
				widgets.inputTeamName.Update(Yto3Time.deltaTime);
			}

			// Tab cycles owner name, team name, comment; Shift+Tab cycles in reverse.
			if(Input.GetKeyDown(KeyCode.Tab))
			{
				// When none of the three inputs is selected, Tab changes nothing in either
				// direction.
				if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				{
					if(widgets.inputOwnerName.Selected)
					{
						widgets.inputComment.Selected = true;
					}
					else if(widgets.inputTeamName.Selected)
					{
						widgets.inputOwnerName.Selected = true;
					}
					else if(widgets.inputComment.Selected)
					{
						widgets.inputTeamName.Selected = true;
					}
				}
				else
				{
					if(widgets.inputOwnerName.Selected)
					{
						widgets.inputTeamName.Selected = true;
					}
					else if(widgets.inputTeamName.Selected)
					{
						widgets.inputComment.Selected = true;
					}
					else if(widgets.inputComment.Selected)
					{
						widgets.inputOwnerName.Selected = true;
					}
				}
			}

			// Both results are used without a null check, so both cameras are expected to carry a
			// BlurOptimized component.
			UnityStandardAssets.ImageEffects.BlurOptimized self_blur = disps.cameraModel.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
			UnityStandardAssets.ImageEffects.BlurOptimized parent_blur = WindowManager.Instance.CameraUi.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();

			// The model camera copies the UI camera's blur each frame so the 3D previews blur
			// together with the UI behind a dialog.
			if(self_blur.enabled != parent_blur.enabled)
			{
				self_blur.enabled = parent_blur.enabled;
			}

			// blurSize is copied every frame, even when enabled already matches.
			self_blur.blurSize = parent_blur.blurSize;
		}
		#endregion

		#region パブリックメソッド
		/// <summary>
		/// Fills parameter from the profile response and writes the read-only labels. It then works
		/// out the follow state and the guild state that control the buttons. It resets is_chnage
		/// to false, and SetParameterDisp pushes the values into the inputs and drumrolls.
		/// </summary>
		public void Setup(ProtocolService.GetBaseBallTeamProfile.Response response, long teamId, ProtocolService.GetGuildSummaryInfo.Response guildSummaryInfo)
		{
			m_getGuildSummaryInfoResponse = guildSummaryInfo;

			parameter.is_chnage = false;
			parameter.teamId = teamId;
			parameter.teamInfoId = response.teamInfoID;
			parameter.teamLogo = response.teamLogo;
			parameter.homtTownID = response.homeID;
			parameter.fanTeamID = response.fanTeamID;
			parameter.ownerName = response.ownerName;
			parameter.teamName = response.teamName;
			parameter.comment = response.comment;
			// Assumes the response uniform list holds at least the home and visitor entries at
			// their enum indexes.
			parameter.uniform_home = response.uniform[ (int)Define.UniformType.Home ];
			parameter.uniform_visi = response.uniform[ (int)Define.UniformType.Visitor ];

			// Only the exact value 1 marks an NPC; any other value is treated as a player team.
			if(response.isNPC == 1)	{ parameter.is_npc = true; }
			else					{ parameter.is_npc = false; }

			// is_own later hides the follow icons and buttons and the last-login time for the
			// viewer's own profile.
			if(teamId == ApplicationModel.Instance.teamInfo.teamId)	{ parameter.is_own = true; }
			else													{ parameter.is_own = false; }

			// An unknown rank leaves the sprite as it was rather than failing.
			if(LeagueRankDictionary.ContainsKey(response.leagueRank))
			{
				disps.spriteLeagueRank.spriteName = LeagueRankDictionary[response.leagueRank];
			}


			// NPC teams show a hyphen in every stat, their grade is reset to 0, and the copy
			// button is hidden.
			if( parameter.is_npc ) {
				GradeManager.SetOwnerGrade(0, 0);
				disps.labelOwnerLevel.text = GetText(TextId.OWNER_LV, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.OwnerLevel, GetText(TextId.COMM_HYPHEN)}});
				disps.labelCarrierSeason.text = GetText(TextId.OWNER_CARRIER, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.PlayedSeason, GetText(TextId.COMM_HYPHEN)}});
				disps.labelPennantVictory.text = GetText(TextId.OWNER_PENNANT_WIN, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.WonPennantTitle, GetText(TextId.COMM_HYPHEN)}});
				disps.labelPlayerNum.text = GetText(TextId.OWNER_PLAYER_NUM, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.TotalPlayerNum, GetText(TextId.COMM_HYPHEN)}});
				disps.labelManagerNum.text = GetText(TextId.OWNER_MANAGER_NUM, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.TotalManagerNum, GetText(TextId.COMM_HYPHEN)}});
				disps.labelTeamInfoID.text = GetText(TextId.OWNER_TEAM_ID) + "：" + GetText(TextId.COMM_HYPHEN);
				if(disps.labelLogin != null)
				{
					disps.labelLogin.text = GetText(TextId.OWNER_LAST_LOGIN) + GetText(TextId.COMM_HYPHEN);
				}

				widgets.buttonCopy.gameObject.SetActive(false);
			} else {
				GradeManager.SetOwnerGrade(response.grade, response.grade_level);
				disps.labelOwnerLevel.text = GetText(TextId.OWNER_LV, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.OwnerLevel, response.ownerLevel.ToString()}});
				disps.labelCarrierSeason.text = GetText(TextId.OWNER_CARRIER, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.PlayedSeason, response.pennantNum.ToString()}});
				disps.labelPennantVictory.text = GetText(TextId.OWNER_PENNANT_WIN, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.WonPennantTitle, response.pennantWinNum.ToString()}});
				disps.labelPlayerNum.text = GetText(TextId.OWNER_PLAYER_NUM, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.TotalPlayerNum, response.playerNum.ToString()}});
				disps.labelManagerNum.text = GetText(TextId.OWNER_MANAGER_NUM, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.TotalManagerNum, response.managerNum.ToString()}});
				// The id is shown as an unsigned, zero-padded ten-digit number, e.g. 42 becomes
				// "0000000042", and a negative int is shown as its uint value; the copy button
				// builds the same string so the copied text matches the label.
				disps.labelTeamInfoID.text = GetText(TextId.OWNER_TEAM_ID) + "：" + ((uint)response.teamInfoID).ToString().PadLeft(10, '0');
				if(disps.labelLogin != null)
				{
					// The viewer's own profile shows a hyphen instead of a last-login time.
					if(parameter.is_own)
					{
						disps.labelLogin.text = GetText(TextId.OWNER_LAST_LOGIN) + GetText(TextId.COMM_HYPHEN);
					}
					else
					{
						string strText = string.Empty;
						// Thresholds are in seconds: under 60 is "just now", under 3600 shows
						// whole minutes (e.g. 150 gives 2), under 86400 whole hours, under 1209600
						// (14 days) whole days, and anything longer uses the fixed over-14-days
						// text.
						if(response.lastAccesSec < 60)
						{
							strText = GetText(TextId.OWNER_LOGIN_TIME_JUST_NOW);
						}
						else if(response.lastAccesSec < 3600)
						{
							strText = GetText(TextId.OWNER_LOGIN_TIME_MINUTE, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.Minute, (response.lastAccesSec / 60).ToString()}});
						}
						else if(response.lastAccesSec < 86400)
						{
							// Integer division truncates the value: for example 7300 seconds is at
							// least 3600 and under 86400, and gives 2 hours.
							strText = GetText(TextId.OWNER_LOGIN_TIME_HOUR, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.Hour, (response.lastAccesSec / 3600).ToString()}});
						}
						else if(response.lastAccesSec < 1209600)
						{
							// For example 200000 seconds is under 1209600 and gives 200000 / 86400
							// = 2 days.
							strText = GetText(TextId.OWNER_LOGIN_TIME_DAY, new Dictionary<Multilingual.TextWildCard, string>() {{Multilingual.TextWildCard.Day, (response.lastAccesSec / 86400).ToString()}});
						}
						else
						{
							strText = GetText(TextId.OWNER_LOGIN_TIME_14DAY_OVER);
						}

						disps.labelLogin.text = GetText(TextId.OWNER_LAST_LOGIN) + strText;
					}
				}
			}

			// Passed to the uniform editor, which receives it as the fourth scene argument.
			isPremium = response.isPremium == (int)Define.PREMIUM_STATUS.PREMIUM;

			// This runs after is_npc is known, because SetParameterDisp shows hyphens for an NPC's
			// owner name and comment.
			SetParameterDisp(parameter);

			// リクエストやフォローステータスで処理分け
			setFollowNum(response.followNum, response.followerNum, parameter.is_npc);
			// The same raw status is cast for both calls, so the icons and buttons always agree;
			// NPC and own profiles hide both sets.
			setFollowIcon((CommonDefine.FollowStatus)response.folloeStatus, parameter.is_npc, parameter.is_own);
			setFollowButton((CommonDefine.FollowStatus)response.folloeStatus, parameter.is_npc, parameter.is_own);

			//ギルドのステータスをセット
			if(ApplicationModel.Instance.guildInfo.guildId == 0)
			{
				parameter.own_guild_status = OwnGuildStatus.None;
			}
			else
			{
				if(ApplicationModel.Instance.guildInfo.leaderTeamId == ApplicationModel.Instance.teamInfo.teamId)
				{
					parameter.own_guild_status = OwnGuildStatus.Leader;
				}
				else
				{
					parameter.own_guild_status = OwnGuildStatus.Mamber;
				}
			}

			// The viewed team's relation to the viewer's guild; a guildId of 0 in the summary
			// means the viewed team has no guild.
			if(m_getGuildSummaryInfoResponse.guildId == 0)
			{
				parameter.user_guild_status = UserGuildStatus.None;
			}
			else
			{
				// Membership of the same guild is decided by comparing the viewer's guildId with
				// the summary's. Leadership is decided by comparing the summary's leaderTeamId
				// with the viewed teamId.
				if(ApplicationModel.Instance.guildInfo.guildId == m_getGuildSummaryInfoResponse.guildId)
				{
					if(m_getGuildSummaryInfoResponse.leaderTeamId == teamId)
					{
						parameter.user_guild_status = UserGuildStatus.SameGuildLeader;
					}
					else
					{
						parameter.user_guild_status = UserGuildStatus.SameGuildMember;
					}
				}
				else
				{
					if(m_getGuildSummaryInfoResponse.leaderTeamId == teamId)
					{
						parameter.user_guild_status = UserGuildStatus.OtherGuildLeader;
					}
					else
					{
						parameter.user_guild_status = UserGuildStatus.OtherGuildMember;
					}
				}
			}

			// With no guild, the hyphen placed in Start stays as the guild name.
			if(m_getGuildSummaryInfoResponse.guildId > 0)
			{
				widgets.labelGuildName.text = m_getGuildSummaryInfoResponse.guildName;
				TeamLogoManager.Instance.SetTeamLogoWidget(widgets.textureGuildTeamLogo, m_getGuildSummaryInfoResponse.leaderTeamLogo);
			}

			//勧誘ボタンを表示するかどうか
			if(widgets.buttonInvite != null)
			{
				widgets.buttonInvite.gameObject.SetActive(false);
				// Invite is shown only when the viewer leads a guild, the viewed team belongs to
				// no guild at all and is not an NPC; every other combination keeps it hidden.
				if(parameter.own_guild_status == OwnGuildStatus.Leader)
				{
					if(parameter.user_guild_status != UserGuildStatus.OtherGuildLeader &&
						parameter.user_guild_status != UserGuildStatus.OtherGuildMember &&
						parameter.user_guild_status != UserGuildStatus.SameGuildLeader &&
						parameter.user_guild_status != UserGuildStatus.SameGuildMember &&
						parameter.is_npc == false)
					{
						widgets.buttonInvite.gameObject.SetActive(true);
					}
				}
			}
		}

		public void CreateModel()
		{
			// Each call builds a new enumerator, so this stop does not cancel an earlier run; the
			// previewModelRequested flag inside CoCreateModel is what keeps a second call from
			// creating models twice.
			StopCoroutine (CoCreateModel ());
			// The models are built from parameter's uniforms and logo, so this must be called
			// after Setup.
			StartCoroutine (CoCreateModel ());
		}

		IEnumerator CoCreateModel()
		{
			// The flag is set once and never cleared, so models are built at most once per panel;
			// later uniform or logo changes reuse them through SetUniformInfo.
			if (previewModelRequested) {
				yield break;
			}

			previewModelRequested = true;

			// Home and visitor load one after another: the visitor request is not issued until the
			// home callback has cleared isBusy.
			if (previewModelHome == null) {
				// ロード中フラグ
				bool isBusy = true;

				// 読み込み中のアイコンを開始
				processingIconHome = AppUIProcessingIcon.Create(disps.modelLoadIconPositionHome);

				// プレビューモデル作成
				previewParamHome = BaseballPreviewHelper.Create (
					                   parameter.uniform_home
					                   , parameter.teamLogo
					                   , ConstBaseballCommon.TeamSide.Home
					                   , (BaseballPreviewCharacter preview) => {
						OnCreateModel_Home (preview);
						isBusy = false;
					});

				// まてぃ
				while (isBusy) {
					// The loop yields one frame at a time until the callback clears isBusy. If the
					// callback never fires, the coroutine stays here and the visitor model is
					// never requested.
					yield return null;
				}
			}

			// The visitor model uses the same logo as the home model, but its own uniform and the
			// Visitor side.
			if (previewModelVisitor == null) {
				// ロード中フラグ
				bool isBusy = true;

				// 読み込み中のアイコンを開始
				processingIconVisitor = AppUIProcessingIcon.Create(disps.modelLoadIconPositionVisitor);

				// プレビューモデル作成
				previewParamVisitor = BaseballPreviewHelper.Create (
					parameter.uniform_visi
					, parameter.teamLogo
					, ConstBaseballCommon.TeamSide.Visitor
					, (BaseballPreviewCharacter preview) => {
						OnCreateModel_Visitor (preview);
						isBusy = false;
					});

				// まてぃ
				while (isBusy) {
					yield return null;
				}
			}

			yield break;
		}

		/// <summary>
		/// For NPC teams both labels show a hyphen, whatever numbers are passed in.
		/// </summary>
		public void setFollowNum(int follow_num, int follower_num, bool is_npc)
		{
			if(is_npc == true)
			{
				disps.labelFllowNum.text = GetText (TextId.OWNER_FOLLOW, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.FollowNum, GetText(TextId.COMM_HYPHEN)}});
				disps.labelFllowerNum.text = GetText (TextId.OWNER_FOLLOWER, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.FollowerNum, GetText(TextId.COMM_HYPHEN)}});
			}
			else
			{
				disps.labelFllowNum.text = GetText (TextId.OWNER_FOLLOW, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.FollowNum, follow_num.ToString()}});
				disps.labelFllowerNum.text = GetText (TextId.OWNER_FOLLOWER, new Dictionary<Multilingual.TextWildCard, string>(){{Multilingual.TextWildCard.FollowerNum, follower_num.ToString()}});
			}
		}

		/// <summary>
		/// Shows the icon that matches status. If any of the three icon objects is missing, the
		/// method returns without changing anything. A status other than Mutual, Follow or Follower
		/// hides all three icons.
		/// </summary>
		public void setFollowIcon(CommonDefine.FollowStatus status, bool is_npc, bool is_own)
		{
			if(disps.goMutulFollow == null || disps.goFollow == null || disps.goFollower == null)
			{
				return;
			}
		
			if(is_npc == true || is_own == true)
			{
				disps.goMutulFollow.SetActive(false);
				disps.goFollow.SetActive(false);
				disps.goFollower.SetActive(false);
			}
			else
			{
				if(status == CommonDefine.FollowStatus.Mutual)
				{
					disps.goMutulFollow.SetActive(true);
					disps.goFollow.SetActive(false);
					disps.goFollower.SetActive(false);
				}
				else if(status == CommonDefine.FollowStatus.Follow)
				{
					disps.goMutulFollow.SetActive(false);
					disps.goFollow.SetActive(true);
					disps.goFollower.SetActive(false);
				}
				else if(status == CommonDefine.FollowStatus.Follower)
				{
					disps.goMutulFollow.SetActive(false);
					disps.goFollow.SetActive(false);
					disps.goFollower.SetActive(true);
				}
				else
				{
					disps.goMutulFollow.SetActive(false);
					disps.goFollow.SetActive(false);
					disps.goFollower.SetActive(false);
				}	
			}
		}

		/// <summary>
		/// Mutual shows unfollow and release follower; Follow shows only unfollow; Follower shows
		/// follow and release follower; any other status shows only follow. The visible buttons are
		/// enabled again here because the click handlers disable a button while its request is
		/// pending.
		/// </summary>
		public void setFollowButton(CommonDefine.FollowStatus status, bool is_npc, bool is_own)
		{
			if(widgets.buttonOutFollower == null || widgets.buttonOutFollow == null || widgets.buttonFollow == null)
			{
				return;
			}

			// Input is blocked while the buttons are toggled and always re-enabled at the end; the
			// early return above leaves AllowInput untouched.
			Basic.AllowInput = false;

			// For NPC and own profiles the buttons are only hidden; their isEnabled values are
			// left as they were.
			if(is_npc == true || is_own == true)
			{
				widgets.buttonFollow.gameObject.SetActive(false);

				widgets.buttonOutFollow.gameObject.SetActive(false);

				widgets.buttonOutFollower.gameObject.SetActive(false);
			}
			else
			{
				if(status == CommonDefine.FollowStatus.Mutual)
				{
					widgets.buttonFollow.gameObject.SetActive(false);
					widgets.buttonFollow.isEnabled = false;

					widgets.buttonOutFollow.gameObject.SetActive(true);
					widgets.buttonOutFollow.isEnabled = true;

					widgets.buttonOutFollower.gameObject.SetActive(true);
					widgets.buttonOutFollower.isEnabled = true;
				}
				else if(status == CommonDefine.FollowStatus.Follow)
				{
					widgets.buttonFollow.gameObject.SetActive(false);
					widgets.buttonFollow.isEnabled = false;

					widgets.buttonOutFollow.gameObject.SetActive(true);
					widgets.buttonOutFollow.isEnabled = true;

					widgets.buttonOutFollower.gameObject.SetActive(false);
					widgets.buttonOutFollower.isEnabled = false;
				}
				else if(status == CommonDefine.FollowStatus.Follower)
				{
					widgets.buttonFollow.gameObject.SetActive(true);
					widgets.buttonFollow.isEnabled = true;

					widgets.buttonOutFollow.gameObject.SetActive(false);
					widgets.buttonOutFollow.isEnabled = false;

					widgets.buttonOutFollower.gameObject.SetActive(true);
					widgets.buttonOutFollower.isEnabled = true;
				}
				else
				{
					widgets.buttonFollow.gameObject.SetActive(true);
					widgets.buttonFollow.isEnabled = true;

					widgets.buttonOutFollow.gameObject.SetActive(false);
					widgets.buttonOutFollow.isEnabled = false;

					widgets.buttonOutFollower.gameObject.SetActive(false);
					widgets.buttonOutFollower.isEnabled = false;
				}

			}
			Basic.AllowInput = true;
		}

		/// <summary>
		/// Runs when the panel comes into view. It hooks the drumroll buttons, refreshes both
		/// drumrolls from parameter, shows the preview models, fades the background in and plays
		/// the slide-in sound.
		/// </summary>
		public void Enable()
		{
			if(widgets.buttonDecideHomeTown != null)
			{
				// Removing the handler before adding it means repeated Enable calls never attach
				// OnClick to the same button twice.
				EventDelegate.Remove(widgets.buttonDecideHomeTown.onClick, OnClick);
				EventDelegate.Add(widgets.buttonDecideHomeTown.onClick, OnClick);
			}
			if(widgets.buttonCancelHomeTown != null)
			{
				EventDelegate.Remove(widgets.buttonCancelHomeTown.onClick, OnClick);
				EventDelegate.Add(widgets.buttonCancelHomeTown.onClick, OnClick);
			}
			if(widgets.buttonDecideFanTeam != null)
			{
				EventDelegate.Remove(widgets.buttonDecideFanTeam.onClick, OnClick);
				EventDelegate.Add(widgets.buttonDecideFanTeam.onClick, OnClick);
			}
			if(widgets.buttonCancelFanTeam != null)
			{
				EventDelegate.Remove(widgets.buttonCancelFanTeam.onClick, OnClick);
				EventDelegate.Add(widgets.buttonCancelFanTeam.onClick, OnClick);
			}

			// SetDrumRoll can rewrite parameter.fanTeamID to NONE when the stored value is not a
			// valid fan team.
			SetDrumRoll(parameter);

			// モデル描画有効化
			ModelEnable (true);

			Basic.AllowInput = true;

			// In
			if(disps.goBG != null)
			{
				// Only the TweenAlpha components on goBG itself are searched, not its children,
				// and every one in group 2 is played.
				TweenAlpha[] bgBuff = disps.goBG.GetComponents<TweenAlpha>();

				foreach(var it in bgBuff)
				{
					if(it.tweenGroup == TweenGroupIn)
					{
						it.Play(true);
					}
					else
					{
						continue;
					}
				}
			}

			SeHandler.Play(SystemSeID.WindowSlideIn);
		}

		/// <summary>
		/// Does the reverse of Enable: unhooks the drumroll buttons, blocks input, hides the models
		/// and plays the group 3 background tweens in reverse. Unlike Enable, it plays no sound.
		/// </summary>
		public void Disable()
		{
			if(widgets.buttonDecideHomeTown != null)
			{
				EventDelegate.Remove(widgets.buttonDecideHomeTown.onClick, OnClick);
			}
			if(widgets.buttonCancelHomeTown != null)
			{
				EventDelegate.Remove(widgets.buttonCancelHomeTown.onClick, OnClick);
			}
			if(widgets.buttonDecideFanTeam != null)
			{
				EventDelegate.Remove(widgets.buttonDecideFanTeam.onClick, OnClick);
			}
			if(widgets.buttonCancelFanTeam != null)
			{
				EventDelegate.Remove(widgets.buttonCancelFanTeam.onClick, OnClick);
			}

			Basic.AllowInput = false;

			// モデル描画無効化
			ModelEnable (false);

			// Out
			if(disps.goBG != null)
			{
				TweenAlpha[] bgBuff = disps.goBG.GetComponents<TweenAlpha>();
				
				foreach(var it in bgBuff)
				{
					if(it.tweenGroup == TweenGroupOut)
					{
						it.Play(false);
					}
					else
					{
						continue;
					}
				}
			}
		}

		//オーナー名にフォーカスが当たった際の処理
		public void onSelect_inputOwnerName()
		{
			// While an input has focus, its change button is disabled; the matching deselect
			// handler enables it again.
			widgets.buttonChangeOwnerName.isEnabled = false;
		}
		//チーム名にフォーカスが当たった際の処理
		public void onSelect_inputTeamName()
		{
			widgets.buttonChangeTeamName.isEnabled = false;
		}
		//コメントにフォーカスが当たった際の処理
		public void onSelect_inputComment()
		{
			widgets.buttonChangeComment.isEnabled = false;
		}

		//オーナー名のフォーカスが外れた際の処理
		public void onDeselect_inputOwnerName()
		{
			// Typed text reaches parameter only when focus leaves the field. Decide checks the
			// fields' current text for emptiness but sends the parameter values, that is, what
			// each field held at its last deselect.
			parameter.ownerName = widgets.inputOwnerName.GetString();
			widgets.buttonChangeOwnerName.isEnabled = true;
		}
		//チーム名のフォーカスが外れた際の処理
		public void onDeselect_inputTeamName()
		{
			parameter.teamName = widgets.inputTeamName.GetString();
			widgets.buttonChangeTeamName.isEnabled = true;
		}
		//コメントのフォーカスが外れた際の処理
		public void onDeselect_inputComment()
		{
			parameter.comment = widgets.inputComment.GetString();
			widgets.buttonChangeComment.isEnabled = true;
		}
		/// <summary>
		/// Marks the profile as changed and enables Decide. The drumroll and cue handlers repeat
		/// the same two steps inline.
		/// </summary>
		public void OnChange()
		{
			parameter.is_chnage = true;
			widgets.buttonDecide.isEnabled = true;
		}

		/// <summary>
		/// Switches the model camera, its light and both preview objects together; a model that has
		/// not been created yet is skipped.
		/// </summary>
		public void ModelEnable(bool enable)
		{
			disps.cameraModel.enabled = enable;
			disps.lightModel.enabled = enable;

			if(previewModelHome != null)
			{
				previewModelHome.gameObject.SetActive(enable);
			}
			
			if(previewModelVisitor != null)
			{
				previewModelVisitor.gameObject.SetActive(enable);
			}
		}
		#endregion

		#region イベントハンドラ
		/// <summary>
		/// A single handler for every button hooked to OnClick. It compares UIButton.current with
		/// each known button in turn and runs the matching block.
		/// </summary>
		private void OnClick()
		{
			// Enters edit mode. The backup taken here is what both cancel paths restore, and
			// clearing is_chnage means Decide stays disabled until a later change.
			if(UIButton.current == widgets.buttonChangeProfile)
			{
				SeHandler.Play(SystemSeID.Click);


				// パラメータのバックアップを作る
				parameter_backup = (Parameter)DeepCopyUtils.DeepCopy(parameter);

				// ボタン類を戻して有効化
				widgets.buttonChangeProfile.gameObject.SetActive(false);
				parameter.is_chnage = false;
				widgets.buttonDecide.isEnabled = false;
				widgets.buttonCancel.isEnabled = true;

				widgets.buttonChangeOwnerName.isEnabled = true;
				widgets.buttonChangeTeamName.isEnabled = true;
				widgets.buttonChangeComment.isEnabled = true;
				widgets.buttonChangeTeamLogo.isEnabled = true;
				widgets.buttonChangeHomeTown.isEnabled = true;
				widgets.buttonChangeFanTeam.isEnabled = true;
				widgets.buttonChangeUniform.isEnabled = true;

				// 入力フィールド有効化
				widgets.inputOwnerName.Enabled = true;
				widgets.inputTeamName.Enabled = true;
				widgets.inputComment.Enabled = true;

				sidePanel.common.setProfileEdit(true);
				// The owner side panel's buttons are all disabled while editing, and every exit
				// from editing sets them back to (false, true, true).
				sidePanel.owner.setButtonEnable(false, false, false);

				widgets.playTweenEditButton.Play(true);

				// Posts a CloseMenu cue as edit mode begins.
				PostCue (new OwnerInformationCue (Cue.Category.UI, OwnerInformationCue.Id.CloseMenu));
			}


			if(UIButton.current == widgets.buttonDecide)
			{
				// Empty or whitespace-only names are rejected locally before any request is sent;
				// the side panel is raised to layer UI2 while the error dialog shows and dropped
				// back to UI1 when it closes.
				if(StringConversion.IsNullOrWhiteSpace(widgets.inputOwnerName.GetString()))
				{
					disps.goSidePanel.layer = (int)Layer.UI2;
					NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);

					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(ErrorCode.StatusCode.OwnerInformation_isNoOwnerName, 
					                                                                           (result) => 
					                                                                           {
						disps.goSidePanel.layer = (int)Layer.UI1;
						NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);
					});
				}
			    else if(StringConversion.IsNullOrWhiteSpace(widgets.inputTeamName.GetString()))
			    {
					disps.goSidePanel.layer = (int)Layer.UI2;
					NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);

					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(ErrorCode.StatusCode.OwnerInformation_isNoTeamName, 
					                                                                           (result) => 
					                                                                           {
						disps.goSidePanel.layer = (int)Layer.UI1;
						NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);
					});
			    }
				else
			    {
					SeHandler.Play(SystemSeID.Click);

				    // Only empty or whitespace names are checked here. Length limits and the other
				    // input rules come back as server statuses, which RequestUpdate's reply
				    // handler shows.
				    RequestUpdate();
			    }
			}

			// キャンセル
			if(UIButton.current == widgets.buttonCancel)
			{
				SeHandler.Play(SystemSeID.Cancel);

				// With nothing changed the edit mode is left at once; otherwise a confirmation
				// window opens and the restore happens only on its OK button.
				if( ! parameter.is_chnage )
				{
					// パラメータのバックアップを戻す
					parameter = (Parameter)DeepCopyUtils.DeepCopy(parameter_backup);

					SetParameterDisp(parameter);

					widgets.buttonChangeProfile.isEnabled = true;
					widgets.buttonChangeProfile.gameObject.SetActive(true);

					sidePanel.common.setProfileEdit(false);
					sidePanel.owner.setButtonEnable(false, true, true);

					// 入力フィールド有効化
					widgets.inputOwnerName.Enabled = false;
					widgets.inputTeamName.Enabled = false;
					widgets.inputComment.Enabled = false;

					widgets.playTweenEditButton.Play(false);
				}
				else
				{
					// The restore waits for the window's OK button. isMainClick is false here, so
					// OK will not also close the side panel.
					cancelWindow.Open(false);
					SeHandler.Play(SystemSeID.ErrorDialogOpen);
				}

			}

			if(UIButton.current == widgets.buttonChangeOwnerName)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.inputOwnerName.Selected = true;
				widgets.buttonChangeOwnerName.isEnabled = false;
			}

			if(UIButton.current == widgets.buttonChangeTeamName)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.inputTeamName.Selected = true;
				widgets.buttonChangeTeamName.isEnabled = false;
			}

			if(UIButton.current == widgets.buttonChangeComment)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.inputComment.Selected = true;
				widgets.buttonChangeComment.isEnabled = false;
			}

			if(UIButton.current == widgets.buttonChangeTeamLogo)
			{
				SeHandler.Play(SystemSeID.Click);
				// Preview models are hidden while the editor scene is on top; the UpdateTeamLogo
				// or NoUpdateTeamLogo cue turns them back on.
				ModelEnable (false);
				// The first element of the argument array differs between the logo call (true,
				// followed by the current logo) and the uniform call (false, followed by the
				// uniforms, logo, premium flag and fan team).
				SceneManager.AddScene(ScenePattern.UniformLogoEdit, new object[] {
					true
					, parameter.teamLogo
				});
			}

			if(UIButton.current == widgets.buttonChangeHomeTown)
			{
				SeHandler.Play(SystemSeID.Click);
				SeHandler.Play(SystemSeID.DialogOpen);
				// Points the hometown drumroll at the stored id and disables the change button;
				// the drumroll's decide or cancel handler enables it again.
				widgets.drumrollHomeTown.SetTarget(parameter.homtTownID);
				widgets.buttonChangeHomeTown.isEnabled = false;
			}

			if(UIButton.current == widgets.buttonChangeFanTeam)
			{
				SeHandler.Play(SystemSeID.Click);
				SeHandler.Play(SystemSeID.DialogOpen);
				widgets.drumrollFanTeam.SetTarget(parameter.fanTeamID);
				widgets.buttonChangeFanTeam.isEnabled = false;
			}

			if(UIButton.current == widgets.buttonDecideHomeTown)
			{
				SeHandler.Play(SystemSeID.Click);
				// The label and parameter both take the drumroll's current selection, with the
				// element id cast back to int.
				widgets.labelHomeTown.text = widgets.drumrollHomeTown.GetSelectedElement().label;
				parameter.homtTownID = (int)widgets.drumrollHomeTown.GetSelectedElement().id;
				parameter.is_chnage = true;
				widgets.buttonDecide.isEnabled = true;
				widgets.buttonChangeHomeTown.isEnabled = true;
			}
			if(UIButton.current == widgets.buttonCancelHomeTown)
			{
				SeHandler.Play(SystemSeID.Cancel);
				// Cancel points the drumroll back at the stored value, so it starts there the next
				// time; parameter is not touched.
				widgets.drumrollHomeTown.SetTarget(parameter.homtTownID);
				widgets.buttonChangeHomeTown.isEnabled = true;
			}
			if(UIButton.current == widgets.buttonDecideFanTeam)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.labelFanTeam.text = widgets.drumrollFanTeam.GetSelectedElement().label;
				parameter.fanTeamID = (int)widgets.drumrollFanTeam.GetSelectedElement().id;
				parameter.is_chnage = true;
				widgets.buttonDecide.isEnabled = true;
				widgets.buttonChangeFanTeam.isEnabled = true;
			}
			if(UIButton.current == widgets.buttonCancelFanTeam)
			{
				SeHandler.Play(SystemSeID.Cancel);
				// Cancelling the fan team drumroll follows the same rule as the hometown cancel:
				// only the drumroll and the change button are reset.
				widgets.drumrollFanTeam.SetTarget(parameter.fanTeamID);
				widgets.buttonChangeFanTeam.isEnabled = true;
			}

			if(UIButton.current == widgets.buttonChangeUniform)
			{
				SeHandler.Play(SystemSeID.Click);
				// Hidden while the editor scene is open; the uniform cues re-enable them. The
				// argument order here is what the editor scene receives, home uniform first.
				ModelEnable (false);
				List<ProtocolService.Param.UniformInfo> list = new List<ProtocolService.Param.UniformInfo>();
				list.Add(parameter.uniform_home);
				list.Add(parameter.uniform_visi);
				SceneManager.AddScene(
					ScenePattern.UniformLogoEdit,
					new object[] {
						false,
						list,
						parameter.teamLogo,
						isPremium,
						parameter.fanTeamID
					}
				);
			}

			if(UIButton.current == widgets.buttonFollow)
			{
				SeHandler.Play(SystemSeID.Click);

				// リクエスト作成
				ProtocolService.FollowSetInfo request = new ProtocolService.FollowSetInfo();
				request.request.team_id = parameter.teamId; //チームID
				// 0 sets a follow and 1 releases it; both replies go to OnRecieve_Follow.
				request.request.set_flag = 0;  //フォローフラグ

				// 代理関数セット
				request.onReceiveResponse += OnRecieve_Follow;

				// ボタン類を無効化
				widgets.buttonFollow.isEnabled = false;

				// リクエスト送信
				ProtocolManager.Request (request);
			}

			if(UIButton.current == widgets.buttonOutFollow)
			{
				SeHandler.Play(SystemSeID.Click);

				// リクエスト作成
				ProtocolService.FollowSetInfo request = new ProtocolService.FollowSetInfo();
				request.request.team_id = parameter.teamId; //チームID
				request.request.set_flag = 1;  //フォローフラグ

				// 代理関数セット
				request.onReceiveResponse += OnRecieve_Follow;

				// ボタン類を無効化
				widgets.buttonOutFollow.isEnabled = false;

				// リクエスト送信
				ProtocolManager.Request (request);
			}
					
			// Releasing a follower uses its own request type and reply handler. That handler,
			// unlike the follow handler, has no separate branch for the limit statuses.
			if(UIButton.current == widgets.buttonOutFollower)
			{
				SeHandler.Play(SystemSeID.Click);

				// リクエスト作成
				ProtocolService.FollowerRelease request = new ProtocolService.FollowerRelease();
				request.request.team_id = parameter.teamId; //チームID

				// 代理関数セット
				request.onReceiveResponse += OnRecieve_ReleaseFollower;

				// ボタン類を無効化
				widgets.buttonOutFollower.isEnabled = false;

				// リクエスト送信
				ProtocolManager.Request (request);
			}

			if(UIButton.current == widgets.buttonCopy)
			{
				// The confirmation dialog is shown and the ID is copied straight away; the dialog
				// has no callback, so the copy does not wait for OK.
				SeHandler.Play (SystemSeID.Click);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					GetText(TextId.COMM_CONFIRM),
					GetText(TextId.OWNER_TITLE_ID_COPIED),
					GetText(TextId.COMM_OK),
					null
				);

				// Must match the label format in Setup: unsigned, padded to ten digits.
				Binding.Instance.CopyClipboard(((uint)parameter.teamInfoId).ToString().PadLeft(10, '0'));
			}

			if (UIButton.current == cautionWindow.buttonFollowLimitOk) {
				SeHandler.Play (SystemSeID.Click);
			}

			if (UIButton.current == cautionWindow.buttonFollowerLimitOk) {
				SeHandler.Play (SystemSeID.Click);
			}

			// OK
			if(UIButton.current == cancelWindow.buttonOk)
			{
				// Confirmed discard: the window closes first, then the same restore runs as on the
				// unchanged-cancel path.
				SeHandler.Play(SystemSeID.Click);

				cancelWindow.Close();

				// パラメータのバックアップを戻す
				parameter = (Parameter)DeepCopyUtils.DeepCopy(parameter_backup);

				SetParameterDisp(parameter);

				widgets.buttonChangeProfile.isEnabled = true;
				widgets.buttonChangeProfile.gameObject.SetActive(true);

				sidePanel.common.setProfileEdit(false);
				sidePanel.owner.setButtonEnable(false, true, true);

				// 入力フィールド有効化
				widgets.inputOwnerName.Enabled = false;
				widgets.inputTeamName.Enabled = false;
				widgets.inputComment.Enabled = false;

				widgets.playTweenEditButton.Play(false);

				// 編集状態で終了OKの場合戻る挙動。
				if(cancelWindow.isMainClick)
				{
					sidePanel.common.requestClose();
				}
			}

			// キャンセル
			if(UIButton.current == cancelWindow.buttonCancel)
			{
				// Closing the window keeps edit mode and the pending changes as they are.
				SeHandler.Play(SystemSeID.Cancel);
				cancelWindow.Close();
			}
		}

		/// <summary>
		/// Asks for confirmation first. Only the left button, labelled with the invite text, sends
		/// RequestGuildOffer for the viewed team.
		/// </summary>
		private void OnClickGuildInvite()
		{
			// ギルドに招待できるか確認

			string title = GetText(TextId.COMM_CONFIRM);
			string message = GetText(TextId.GUILD_INVITE_CONFIRM_DIALOG_MSG);
			string btnLabelYes = GetText(TextId.GUILD_INVITE_CONFIRM_DIALOG_BTN);
			string btnLabelNo = GetText(TextId.COMM_CANCEL);

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, btnLabelYes, btnLabelNo, (type) => {
				if(type == SystemDialogManager.Button.Left)
				{
					ProtocolService.RequestGuildOffer protocol = new ProtocolService.RequestGuildOffer();
					protocol.request.teamId = parameter.teamId;
					protocol.onReceiveResponse += OnReceiveRequestGuildOffer;

					ProtocolManager.Request(protocol);
				}
			});
		}

		private void OnReceiveRequestGuildOffer(ProtocolService.ProtocolServiceBase res)
		{
			ProtocolService.RequestGuildOffer.Response response = res.responseObject as ProtocolService.RequestGuildOffer.Response;

			// Status 0 shows a finished dialog, marks the scene worker as invited if one is found,
			// and disables the invite button. Any other status is cast to a StatusCode and shown
			// in the status error dialog.
			if(response.status == 0)
			{
				string title = GetText(TextId.COMM_CONFIRM);
				string message = GetText(TextId.GUILD_INVITE_FINISH_DIALOG_MSG);
				string btnLabelOk = GetText(TextId.COMM_OK);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, btnLabelOk, null);

				// 送信したら飛んでこないのでプロパティを更新して飛んできているように見せる
				OwnerInformationTeamOtherSceneWorker worker = SceneManager.FindWorker<OwnerInformationTeamOtherSceneWorker>();
				if(worker != null)
				{
					worker.m_isInvited = true;
				}
				widgets.buttonInvite.isEnabled = false;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status);
			}
		}
		#endregion

		#region プロトコルイベントハンドラ
		// フォロー
		private void OnRecieve_Follow(ProtocolService.ProtocolServiceBase service)
		{
			// On status 0, the counts, icons and buttons are refreshed from the values in the
			// reply, and a friend list update is requested.
			ProtocolService.FollowSetInfo.Response res = (ProtocolService.FollowSetInfo.Response)service.responseObject;

			if(res.status == 0)
			{
				//フォロー数の更新
				setFollowNum(res.follow_num, res.follower_num, parameter.is_npc);
				//フォローステータスの更新
				setFollowIcon((CommonDefine.FollowStatus)res.follow_status, parameter.is_npc, parameter.is_own);
				setFollowButton((CommonDefine.FollowStatus)res.follow_status, parameter.is_npc, parameter.is_own);

				// 共通処理(表示の更新する)
				PostCue (new FriendCue (Cue.Category.UI, FriendCue.Id.RequestUpdateList));
			}
			// 失敗応答
			else if(res.status == StatusFollowLimitOver || res.status == StatusFollowerLimitOver)
			{
				// 失敗ステータスのエラー表示
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)res.status);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(res.status);
			}
		}

		// フォロワー解除
		private void OnRecieve_ReleaseFollower(ProtocolService.ProtocolServiceBase service)
		{
			// Follows the same success path as OnRecieve_Follow, and every nonzero status goes to
			// the generic server error dialog.
			ProtocolService.FollowerRelease.Response res = (ProtocolService.FollowerRelease.Response)service.responseObject;

			if(res.status == 0)
			{
				//フォローカウントの更新
				setFollowNum(res.follow_num, res.follower_num, parameter.is_npc);
				//フォローステータスの更新
				setFollowIcon((CommonDefine.FollowStatus)res.follow_status, parameter.is_npc, parameter.is_own);
				setFollowButton((CommonDefine.FollowStatus)res.follow_status, parameter.is_npc, parameter.is_own);

				// 共通処理(表示の更新する)
				PostCue (new FriendCue (Cue.Category.UI, FriendCue.Id.RequestUpdateList));
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(res.status);
			}
		}
		#endregion

		#region プレビューモデル
		/// <summary>
		/// Creation callback for the home model. It stores the character, moves it to the home
		/// anchor's position and rotation, parents it there and puts it on the anchor's layer. The
		/// spinner is removed even when disps or the anchor is missing.
		/// </summary>
		void OnCreateModel_Home(BaseballPreviewCharacter preview)
		{
			previewModelHome = preview;

			if( disps != null && disps.modelPositionHome != null ) {
				previewModelHome.transform.position = disps.modelPositionHome.transform.position;
				previewModelHome.transform.rotation = disps.modelPositionHome.transform.rotation;
				
				previewModelHome.SetHelmet(false);
				
				previewModelHome.gameObject.transform.parent = disps.modelPositionHome.transform;
				NGUITools.SetLayer( previewModelHome.gameObject, disps.modelPositionHome.layer );


				// Both previews are shown at three-quarter scale under their anchor, on the
				// anchor's layer so only the model camera renders them.
				previewModelHome.transform.localScale = new Vector3(0.75f,0.75f,0.75f);	
			}

			// 読み込み中のアイコンの破棄
			if( processingIconHome != null ) {
				AppUIProcessingIcon.Destroy(processingIconHome);
				processingIconHome = null;
			}
		}
		/// <summary>
		/// Mirror of OnCreateModel_Home for the visitor model and its anchor.
		/// </summary>
		void OnCreateModel_Visitor(BaseballPreviewCharacter preview)
		{
			previewModelVisitor = preview;
			
			if( disps != null && disps.modelPositionVisitor != null ) {
				previewModelVisitor.transform.position = disps.modelPositionVisitor.transform.position;
				previewModelVisitor.transform.rotation = disps.modelPositionVisitor.transform.rotation;
				
				previewModelVisitor.SetHelmet(false);
				
				previewModelVisitor.gameObject.transform.parent = disps.modelPositionVisitor.transform;
				NGUITools.SetLayer( previewModelVisitor.gameObject, disps.modelPositionVisitor.layer );

				previewModelVisitor.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
			}

			// 読み込み中のアイコンの破棄
			if( processingIconVisitor != null ) {
				AppUIProcessingIcon.Destroy(processingIconVisitor);
				processingIconVisitor = null;
			}
		}
		/// <summary>
		/// Callback after SetUniformInfo. Moving the model back to the anchor's world position
		/// undoes the 1000-unit lift added by the uniform cues. The preview argument is not used;
		/// previewModelHome is adjusted instead.
		/// </summary>
		void OnSetupModel_Home(BaseballPreviewCharacter preview)
		{
			if( disps.modelPositionHome == null ) {
				return;
			}

			previewModelHome.SetHelmet(false);
			previewModelHome.transform.position = disps.modelPositionHome.transform.position;
		}

		void OnSetupModel_Visitor(BaseballPreviewCharacter preview)
		{
			if( disps.modelPositionVisitor == null ) {
				return;
			}
			
			previewModelVisitor.SetHelmet(false);
			previewModelVisitor.transform.position = disps.modelPositionVisitor.transform.position;
		}

		#endregion

		#region プライベートメソッド

		/// <summary>
		/// Pushes a Parameter into the logo, the drumrolls and the three inputs. Setup and both
		/// restore paths call it, so after a restore the screen shows the backup values. For NPCs
		/// the owner name and comment show hyphens, while the team name is shown as it is.
		/// </summary>
		void SetParameterDisp(Parameter param)
		{
			if (TeamLogoManager.IsExist) {
				// チームロゴ反映
				TeamLogoManager.Instance.SetTeamLogoWidget (widgets.teamLogoPlace.GetComponent<UIWidget>(), param.teamLogo);
			}

			// ドラムロール
			SetDrumRoll(param);

			// 名前とかを反映
			if(param.is_npc)
			{
				widgets.inputOwnerName.SetString(GetText(TextId.COMM_HYPHEN));
				widgets.inputTeamName.SetString(param.teamName);
				widgets.inputComment.SetString(GetText(TextId.COMM_HYPHEN));
			}
			else
			{
				widgets.inputOwnerName.SetString(param.ownerName);
				widgets.inputTeamName.SetString(param.teamName);
				widgets.inputComment.SetString(param.comment);
			}
		}

		/// <summary>
		/// Builds both drumroll lists from the application's spec tables and selects the stored
		/// ids. When a drumroll widget is absent, only its label is filled in.
		/// </summary>
		void SetDrumRoll(Parameter param)
		{
			// ホームタウン
			if(widgets.drumrollHomeTown != null)
			{
				List<DrumrollElementInfo> list = new List<DrumrollElementInfo>();

				List<HometownInfoSpec> result = ApplicationModel.Instance.GetHometownInfoSpecList_BaseballTeam();
				// When the hometown list is empty the drumroll and label keep whatever they showed
				// before.
				if ((result != null) && (result.Count > 0)) 
				{
					foreach(HometownInfoSpec spec in result)
					{
						// Element ids are hometown types, the same values homtTownID holds, so
						// SetTarget can select the stored one.
						list.Add(new DrumrollElementInfo(spec.HometownType,
						                                 GetText (spec.NameTextId)));
					}

					widgets.drumrollHomeTown.SetDrumrollList (list);
					widgets.drumrollHomeTown.SetTarget(param.homtTownID);
					widgets.labelHomeTown.text = widgets.drumrollHomeTown.GetSelectedElement().label;

					// The title and caption labels are looked up by child name every time this
					// runs and are assumed to exist.
					UILabel titleLabelHome = UnityExtention.FindChild(widgets.drumrollHomeTown.gameObject, "Label_Title", true).GetComponent<UILabel>();
					titleLabelHome.text = GetText(TextId.OWNER_HOMETOWN);
					UILabel messageLabelHome = UnityExtention.FindChild(widgets.drumrollHomeTown.gameObject, "Label_Caption_1", true).GetComponent<UILabel>();
					messageLabelHome.text = GetText(TextId.OWNER_ALBUM_PREFECTURES);
				}
			}
			else
			{
				// This branch reads the field parameter rather than param, so NPC handling follows
				// the current state, not the argument.
				if(parameter.is_npc)
				{
					widgets.labelHomeTown.text = GetText(TextId.COMM_HYPHEN);
				}
				else
				{
					widgets.labelHomeTown.text = Zentenix.Define.Player.PlayerDefines.GetHometown((CommonDefine.HometownType)param.homtTownID);
				}
			}

			// ファンチーム
			if(widgets.drumrollFanTeam != null)
			{
				List<DrumrollElementInfo> list = new List<DrumrollElementInfo>();

				// The order comes from GetNPBSortingOrder. Each element id is the TeamNo value
				// itself, while its spec is read at TeamNo + 1; for example, a TeamNo of 3 reads
				// spec 4 but is stored as 3.
				List<Define.Player.TeamNo> teamNoList = ApplicationModel.Instance.GetNPBSortingOrder();
				foreach(var it in teamNoList)
				{
					// Spec lookup is offset by one from the TeamNo value; teams without a spec are
					// left out of the drumroll.
					ExciteMatchNpcTeamSpec resultitem = ApplicationModel.Instance.GetExciteMatchNpcTeamSpecList((int)it + 1);
					if(resultitem != null)
					{
						list.Add(new DrumrollElementInfo((int)it, resultitem.TeamName));
					}
				}

				widgets.drumrollFanTeam.SetTitle(GetText(TextId.OWNER_CHANGE_FANTEAM_SELECT));
				widgets.drumrollFanTeam.SetDrumrollList (list);
				// An invalid stored fan team is reset to NONE in the passed parameter itself, so
				// the reset is also what a later save sends.
				if(SafetyUtility.isValidFanTeam((Define.Player.TeamNo)param.fanTeamID) ==false)
				{
					param.fanTeamID = (int)Define.Player.TeamNo.NONE;
				}
				widgets.drumrollFanTeam.SetTarget(param.fanTeamID);
				widgets.labelFanTeam.text = widgets.drumrollFanTeam.GetSelectedElement().label;

				UILabel titleLabelFan = UnityExtention.FindChild(widgets.drumrollFanTeam.gameObject, "Label_Title", true).GetComponent<UILabel>();
				titleLabelFan.text = GetText(TextId.OWNER_FAN_TEAM);
				UILabel messageLabelFan = UnityExtention.FindChild(widgets.drumrollFanTeam.gameObject, "Label_Caption_1", true).GetComponent<UILabel>();
				messageLabelFan.text = GetText(TextId.OWNER_TEAM_NAME);
			}
			else
			{
				if(parameter.is_npc)
				{
					widgets.labelFanTeam.text = GetText(TextId.COMM_HYPHEN);
				}
				else
				{
					// The label-only path uses the same +1 offset, and its result is used without
					// a null check.
					ExciteMatchNpcTeamSpec teamResult = ApplicationModel.Instance.GetExciteMatchNpcTeamSpecList(param.fanTeamID + 1);
					widgets.labelFanTeam.text = teamResult.TeamName;
				}
			}
		}

		// リクエスト
		void RequestUpdate()
		{
			// Sends every editable field from parameter, with the uniforms in home then visitor
			// order. The reply handler ends edit mode on success and shows an error dialog
			// otherwise.
			ProtocolService.UpdateBaseBallTeamProfile protocol = new ProtocolService.UpdateBaseBallTeamProfile();
			protocol.request.ownerName = parameter.ownerName;
			protocol.request.teamName = parameter.teamName;
			protocol.request.teamLogo = parameter.teamLogo;
			protocol.request.homeID = parameter.homtTownID;
			protocol.request.fanTeamID = parameter.fanTeamID;
			protocol.request.uniform = new List<ProtocolService.Param.UniformInfo>();
			protocol.request.uniform.Add(parameter.uniform_home);
			protocol.request.uniform.Add(parameter.uniform_visi);
			protocol.request.comment = parameter.comment;

			ProtocolManager.Request(protocol);

			// The handler is attached after Request is called; it still works only as long as the
			// response arrives later than this line.
			protocol.onReceiveResponse += (service) => {
				ProtocolService.UpdateBaseBallTeamProfile.Response res = service.responseObject as ProtocolService.UpdateBaseBallTeamProfile.Response;
				if(res.status == 0)
				{
					// The comment is taken back from the server reply, which may differ from what
					// was sent, while the names keep the local values.
					parameter.comment = res.comment;
					widgets.inputComment.SetString (res.comment);

					// On success, edit mode ends the same way as a cancel, except that parameter
					// is kept and the backup is not restored.
					widgets.buttonChangeProfile.isEnabled = true;

					widgets.inputOwnerName.Enabled = false;
					widgets.inputTeamName.Enabled = false;
					widgets.inputComment.Enabled = false;
					
					sidePanel.common.setProfileEdit(false);
					sidePanel.owner.setButtonEnable(false, true, true);

					// Posts an UpdateAll data cue for the top bar after the save.
					PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateAll));

					widgets.buttonChangeProfile.gameObject.SetActive(true);

					widgets.playTweenEditButton.Play(false);
				}
				// 文字列未入力
				else if(res.status == (int)ErrorCode.StatusCode.OwnerInformation_isNoOwnerName ||
					res.status == (int)ErrorCode.StatusCode.OwnerInformation_isNoTeamName ||
					res.status == (int)ErrorCode.StatusCode.OwnerInformation_overOwnerName ||
					res.status == (int)ErrorCode.StatusCode.OwnerInformation_overTeamName ||
					res.status == (int)ErrorCode.StatusCode.OwnerInformation_overCommnet)
				{
					// Server length and empty-name statuses get their specific error dialog, with
					// the same layer switch as the local checks in OnClick.
					disps.goSidePanel.layer = (int)Layer.UI2;
					NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);

					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)res.status, 
					                                                                           (result) => 
					                                                                           {
							disps.goSidePanel.layer = (int)Layer.UI1;
							NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);
					});
				}
				else
				{
					// The side panel stays on layer UI2 after a generic server error; only the
					// input-error branch restores it to UI1.
					disps.goSidePanel.layer = (int)Layer.UI2;
					NGUITools.SetChildLayer(disps.goSidePanel.transform, disps.goSidePanel.layer);

					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(res.status);
				}
			};
		}

		#endregion

		#region リスナー
		public void OnReceivedCue(OwnerInformationCue cue)
		{
			// The table is built on the first cue and reused; cue payloads are cast by id, so a
			// payload of the wrong type throws here.
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<OwnerInformationCue> {
					{ 
						OwnerInformationCue.Id.UpdateUniform,
						(cue_) => OnReceivedCue_UpdateUniform(cue_, cue_.parameter as List<ProtocolService.Param.UniformInfo>)
					},
					{ 
						OwnerInformationCue.Id.Update12TeamUniform,
						(cue_) => OnReceivedCue_Update12TeamUniform(cue_, (int)cue_.parameter)
					},
					{ 
						OwnerInformationCue.Id.NoUpdateUniform,
						OnReceivedCue_NoUpdateUniform
					},
					{ 
						OwnerInformationCue.Id.UpdateTeamLogo,
						(cue_) => OnReceivedCue_UpdateTeamLogo(cue_, (int)cue_.parameter)
					},
					{ 
						OwnerInformationCue.Id.NoUpdateTeamLogo,
						OnReceivedCue_NoUpdateTeamLogo
					},
					{
						OwnerInformationCue.Id.ClickMainProfileEdit,
						OnReceivedCue_ClickMainProfileEdit
					},
				};
			}
			// Execute dispatches to the entry registered for the cue's id.
			callBackTable.Execute (cue);
		}

		void OnReceivedCue_UpdateUniform(OwnerInformationCue cue, List<ProtocolService.Param.UniformInfo> cue_uniform_list)
		{
			// The list must hold home at index 0 and visitor at index 1, the same order the editor
			// was given.
			parameter.uniform_home = cue_uniform_list[0];
			parameter.uniform_visi = cue_uniform_list[1];
			// Marks the change, enables Decide and shows the models again, since the editor button
			// hid them.
			parameter.is_chnage = true;
			widgets.buttonDecide.isEnabled = true;
			ModelEnable (true);

			if(previewModelHome != null)
			{
				// Each refresh uses the same fixed player spec and the current logo, and sends
				// completion to OnSetupModel_Home.
				BaseballPreviewCharacter.Param buff = new BaseballPreviewCharacter.Param();
				buff.uniform = parameter.uniform_home;
				buff.playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)Define.Player.Id.TAKAKI_WOOSIE);
				buff.callback = OnSetupModel_Home;
				buff.teamSide = ConstBaseballCommon.TeamSide.Home;
				buff.teamLogo = parameter.teamLogo;
				// The model is lifted 1000 units out of view while the new uniform is applied; the
				// OnSetupModel callback puts it back at its anchor position.
				previewModelHome.transform.AddPositionY(1000);
				previewModelHome.SetUniformInfo(buff);
			}
			if(previewModelVisitor != null)
			{
				BaseballPreviewCharacter.Param buff = new BaseballPreviewCharacter.Param();
				buff.uniform = parameter.uniform_visi;
				buff.playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)Define.Player.Id.TAKAKI_WOOSIE);
				buff.callback = OnSetupModel_Visitor;
				buff.teamSide = ConstBaseballCommon.TeamSide.Visitor;
				buff.teamLogo = parameter.teamLogo;
				previewModelVisitor.transform.AddPositionY(1000);
				previewModelVisitor.SetUniformInfo (buff);
			}
		}
		void OnReceivedCue_Update12TeamUniform(OwnerInformationCue cue, int npbTeamId)
		{
			// Sets the team on the existing uniform objects, which are the same objects the backup
			// would otherwise have to restore on cancel.
			parameter.uniform_home.npbTeamId = npbTeamId;
			parameter.uniform_visi.npbTeamId = npbTeamId;
			parameter.is_chnage = true;
			widgets.buttonDecide.isEnabled = true;
			// After the team id is set, both previews are rebuilt exactly as in
			// OnReceivedCue_UpdateUniform, including the 1000-unit lift.
			ModelEnable (true);
			
			if(previewModelHome != null)
			{
				BaseballPreviewCharacter.Param buff = new BaseballPreviewCharacter.Param();
				buff.uniform = parameter.uniform_home;
				buff.playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)Define.Player.Id.TAKAKI_WOOSIE);
				buff.callback = OnSetupModel_Home;
				buff.teamSide = ConstBaseballCommon.TeamSide.Home;
				buff.teamLogo = parameter.teamLogo;
				previewModelHome.transform.AddPositionY(1000);
				previewModelHome.SetUniformInfo(buff);
			}
			if(previewModelVisitor != null)
			{
				BaseballPreviewCharacter.Param buff = new BaseballPreviewCharacter.Param();
				buff.uniform = parameter.uniform_visi;
				buff.playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)Define.Player.Id.TAKAKI_WOOSIE);
				buff.callback = OnSetupModel_Visitor;
				buff.teamSide = ConstBaseballCommon.TeamSide.Visitor;
				buff.teamLogo = parameter.teamLogo;
				previewModelVisitor.transform.AddPositionY(1000);
				previewModelVisitor.SetUniformInfo (buff);
			}
		}
		void OnReceivedCue_NoUpdateUniform(OwnerInformationCue cue)
		{
			// The editor closed without a change, so only the models are shown again; parameter
			// and is_chnage are untouched.
			ModelEnable (true);
		}
		void OnReceivedCue_UpdateTeamLogo(OwnerInformationCue cue, int team_logo)
		{
			// Stores the new logo and redraws the 2D logo widget, then rebuilds both previews with
			// their current uniforms and the new logo.
			parameter.teamLogo = team_logo;
			if (TeamLogoManager.IsExist) {

				// チームロゴ反映
				TeamLogoManager.Instance.SetTeamLogoWidget (widgets.teamLogoPlace.GetComponent<UIWidget>(), parameter.teamLogo);
			}
			parameter.is_chnage = true;
			widgets.buttonDecide.isEnabled = true;
			ModelEnable (true);
			if(previewModelHome != null)
			{
				BaseballPreviewCharacter.Param buff = new BaseballPreviewCharacter.Param();
				buff.uniform = parameter.uniform_home;
				buff.playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)Define.Player.Id.TAKAKI_WOOSIE);
				buff.callback = OnSetupModel_Home;
				buff.teamSide = ConstBaseballCommon.TeamSide.Home;
				buff.teamLogo = parameter.teamLogo;
				// Unlike the uniform cues, the model is not lifted here; the setup callback still
				// resets its position.
				previewModelHome.SetUniformInfo(buff);
			}
			if(previewModelVisitor != null)
			{
				BaseballPreviewCharacter.Param buff = new BaseballPreviewCharacter.Param();
				buff.uniform = parameter.uniform_visi;
				buff.playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)Define.Player.Id.TAKAKI_WOOSIE);
				buff.callback = OnSetupModel_Visitor;
				buff.teamSide = ConstBaseballCommon.TeamSide.Visitor;
				buff.teamLogo = parameter.teamLogo;
				previewModelVisitor.SetUniformInfo (buff);
			}
		}
		void OnReceivedCue_NoUpdateTeamLogo(OwnerInformationCue cue)
		{
			ModelEnable (true);
		}
		void OnReceivedCue_ClickMainProfileEdit(OwnerInformationCue cue)
		{
			// Unchanged profiles close straight away; with pending changes the confirm window
			// opens with isMainClick set so OK also closes the panel.
			if (!parameter.is_chnage) {
				sidePanel.common.requestClose ();
			}
			else{
				cancelWindow.Open (true);
				SeHandler.Play (SystemSeID.ErrorDialogOpen);
			}
		}
		#endregion
	}
}
