/*
 * A Unity panel that shows another team's owner information. It has tabs for profile,
 * consecutive-title records (team, player, tournament), starting order and hometown. Start wires
 * every button to one OnClick handler and opens on the profile tab. Setup starts the CoRequest
 * coroutine, which reads the target team from the scene parameters and fetches the profile, guild
 * summary, title records and monument status in that order. It fills the sub-panels and the fields
 * (teamID, tournamentID, teamLogo, isNPC, isNeglect, FacilityInfoList, monumentStatus) that
 * OnClick later passes to the order and hometown panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class OwnerInformationTeamOtherSidePanel : UIElement
	{
		public UIButton ProfileButton;	//プロフィールパネル開閉ボタン
		public UIButton TitleButton;	//連覇記録パネル開閉ボタン
		public UIButton OrderButton;	//スターティングメンバー/オーダーパネル開閉ボタン
		public UIButton HomeTownButton;	//ホームタウンボタン
		public UIButton ReturnButton;	//戻るボタン
		//以下 連覇記録ボタン
		public UIButton TitleTeamButton;		//チーム
		public UIButton TitlePlayerButton;		//選手
		public UIButton TitleTournamentButton;	//トーナメント

		public OwnerInformationOwnerPanel_Profile ProfilePanel;		//プロフィールパネル
		public OwnerInformationTitlePanel_Team TitleTeamPanel;		//連覇記録/チームパネル
		public OwnerInformationTitlePanel_Player TitlePlayerPanel;		//連覇記録/選手パネル
		public OwnerInformationTitlePanel_Tournament TitleTournamentPanel;	//連覇記録/トーナメントパネル
		public OwnerInformationOwnerPanel_HomeTown HomeTownPanel;	//ホームタウンパネル
		public OwnerInformationOrderPanel OrderPanel;				//オーダーパネル

		public UIPlayTween tweenProfile;	//アニメーション

		//状態
		public bool isReady;
		/// <summary>
		/// Set from the profile response; while true, every tab switch in OnClick keeps the title
		/// and hometown buttons disabled.
		/// </summary>
		public bool isNPC;
		/// <summary>
		/// Only ever set to true here, from the profile response, and passed on to
		/// OrderPanel.Enable.
		/// </summary>
		public bool isNeglect;

		//State
		private bool isGetProfile = false;
		/// <summary>
		/// Set by the title response handler; CoRequest polls it before requesting monument status.
		/// </summary>
		private bool isGetTitle = false;
		//願掛けモンまとめ
		private List<FacilityInfo> FacilityInfoList;
		/// <summary>
		/// Filled by the RequestUpdateMonumentStatus callback and handed to HomeTownPanel.Setup
		/// together with FacilityInfoList.
		/// </summary>
		private int monumentStatus;
		public int teamLogo;

		//内部パラメータ
		private long teamID;					//相手のチームID
		/// <summary>
		/// Stays 0 unless the scene parameters carry a second element.
		/// </summary>
		private int tournamentID;
		//パネル
		private Panel selectPanel;
		/// <summary>
		/// Remembers the last chosen title sub-tab so reopening the title tab restores it rather
		/// than resetting to Team.
		/// </summary>
		private Title selectTitle;

		//選択中パネル判別用Enum
		private enum Panel
		{
			Profile,
			TitleTeam,
			TitlePlayer,
			TitleTournament,
			Order,
			HomeTown,
		}

		//タイトル選択中判別用Enum
		private enum Title
		{
			Team,
			Player,
			Tournament,
		}
		//===================================

		private void Start()
		{
			//ボタンが押された時の処理を登録
			EventDelegate.Add(ProfileButton.onClick, OnClick);
			EventDelegate.Add(TitleButton.onClick, OnClick);
			EventDelegate.Add(OrderButton.onClick, OnClick);
			EventDelegate.Add(HomeTownButton.onClick, OnClick);
			EventDelegate.Add(TitleTeamButton.onClick, OnClick);
			EventDelegate.Add(TitlePlayerButton.onClick, OnClick);
			EventDelegate.Add(TitleTournamentButton.onClick, OnClick);
			EventDelegate.Add(ReturnButton.onClick, OnClick);

			//最初は編集できるように
			HomeTownButton.isEnabled = true;
			TitleButton.isEnabled = true;
			OrderButton.isEnabled = true;
			ReturnButton.isEnabled = true;
			//プレイヤー画面操作可能に
			Basic.AllowInput = true;

			// The profile tab is shown first, so its own button is disabled; in every tab the
			// active tab's button is disabled and the others are enabled.
			ProfileButton.isEnabled = false;
			// When IsCBTVersion is set, the title button starts disabled, and no OnClick branch
			// re-enables it because each enable is guarded by !IsCBTVersion.
			if (SystemSetting.IsCBTVersion)	//CBT対応
			{
				TitleButton.isEnabled = false;
			}
			//"プロフィール"画面が開かれるように
			tweenProfile.ResetToBeginning(tweenProfile.tweenTarget, tweenProfile.tweenGroup);
			selectPanel = Panel.Profile;

			selectTitle = Title.Team;
			//まだできてないよーとの印
			isReady = false;

			// Reset along with isReady so a fresh CoRequest run waits on both flags from false.
			isGetTitle = false;
			isGetProfile = false;

			//ボタンの色情報を添付
			ButtonColorController buttonColor = gameObject.AddComponent<ButtonColorController>();
			if (buttonColor != null) 
			{
				List<string> buttonNamelist = new List<string>() { "Button_Profile", "Button_Title", "Button_Organization", "Button_Hometown" };
				// "Button_Profile" is passed as the initially selected name, matching the profile
				// tab opened above.
				buttonColor.SetButtonList("Button_Profile",buttonNamelist);
			}
		}

		/// <summary>
		/// Drops the inspector references before the base cleanup.
		/// </summary>
		public override void OnDestroy()
		{
			ProfileButton = null;
			TitleButton = null;
			OrderButton = null;
			HomeTownButton = null;
			ReturnButton = null;
			TitleTeamButton = null;
			TitlePlayerButton = null;
			TitleTournamentButton = null;
			ProfilePanel = null;
			TitleTeamPanel = null;
			TitlePlayerPanel = null;
			TitleTournamentPanel = null;
			HomeTownPanel = null;
			OrderPanel = null;
			tweenProfile = null;

			base.OnDestroy();
		}

		//ボタンが押された時の処理
		private void OnClick()
		{
			//プロフィールボタン
			if(UIButton.current == ProfileButton)
			{
				// Points the top bar's help button at the profile help page; the lookup may return
				// null, so the call is guarded.
				var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
				if(topBarSceneWorker != null)
				{
					topBarSceneWorker.HelpButton.SetSceneId(UnifiedUrl.Id.BaseBallTeamOwnerProfile);
				}

				SeHandler.Play(SystemSeID.Click);

				//切り替え表示
				ProfilePanel.Enable();

				//最初は編集できるように
				ProfileButton.isEnabled = false;
				if (!SystemSetting.IsCBTVersion)	//CBT対応
				{
					TitleButton.isEnabled = true;
				}
				OrderButton.isEnabled = true;
				HomeTownButton.isEnabled = true;

				// The NPC check runs after the generic enables so that it overrides them.
				if(isNPC)
				{
					TitleButton.isEnabled = false;
					HomeTownButton.isEnabled = false;
				}
				//"プロフィール"画面が開かれているよう
				selectPanel = Panel.Profile;

			}
			//連覇記録ボタン
			else if (UIButton.current == TitleButton)
			{
				var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
				if(topBarSceneWorker != null)
				{
					topBarSceneWorker.HelpButton.SetSceneId(UnifiedUrl.Id.BaseBallTeamOwnerTitle);
				}

				SeHandler.Play(SystemSeID.Click);

				//切り替え表示
				ProfilePanel.Disable();
				// Opens whichever title sub-panel was last chosen via selectTitle; Team by default
				// from Start.
				switch (selectTitle)
				{
					case Title.Team:
						TitleTeamPanel.Enable();
						break;

					case Title.Player:
						TitlePlayerPanel.Enable();
						break;

					case Title.Tournament:
						TitleTournamentPanel.Enable();
						break;
				}

				//最初は編集できるように
				ProfileButton.isEnabled = true;
				// Under IsCBTVersion the title button is left untouched, so it stays disabled as
				// Start set it.
				if (!SystemSetting.IsCBTVersion)	//CBT対応
				{
					TitleButton.isEnabled = false;
				}
				OrderButton.isEnabled = true;
				HomeTownButton.isEnabled = true;

				if(isNPC)
				{
					TitleButton.isEnabled = false;
					HomeTownButton.isEnabled = false;
				}
				//"連覇記録"画面が開かれているよう
				selectPanel = Panel.TitleTeam;
			}
			//スターティングメンバー/オーダーボタン
			else if (UIButton.current == OrderButton)
			{
				SeHandler.Play(SystemSeID.Click);
				
				//切り替え表示
				ProfilePanel.Disable();
				

				//最初は編集できるように
				ProfileButton.isEnabled = true;
				if (!SystemSetting.IsCBTVersion)	//CBT対応
				{
					TitleButton.isEnabled = true;
				}
				OrderButton.isEnabled = false;
				HomeTownButton.isEnabled = true;

				// The order panel is given teamID, tournamentID, isNeglect and teamLogo, all of
				// which CoRequest fills, so this tab shows defaults until the requests have
				// finished.
				if(isNPC)
				{
					TitleButton.isEnabled = false;
					HomeTownButton.isEnabled = false;
				}
				//"オーダー"画面が開かれているよう
				OrderPanel.Enable(teamID, tournamentID, false, isNeglect, teamLogo);


				selectPanel = Panel.Order;

			}

			//ホームタウンボタン
			else if (UIButton.current == HomeTownButton)
			{
				SeHandler.Play(SystemSeID.Click);

				// The panel is enabled before Setup, and it receives the facility list and
				// monument status cached by CoRequest.
				HomeTownPanel.Enable();
				HomeTownPanel.Setup(FacilityInfoList, monumentStatus);

				//切り替え表示
				ProfilePanel.Disable();

				//最初は編集できるように
				ProfileButton.isEnabled = true;
				if (!SystemSetting.IsCBTVersion)	//CBT対応
				{
					TitleButton.isEnabled = true;
				}
				OrderButton.isEnabled = true;
				HomeTownButton.isEnabled = false;

				if(isNPC)
				{
					TitleButton.isEnabled = false;
					HomeTownButton.isEnabled = false;
				}
				//"ホームタウン"画面が開かれているよう
				selectPanel = Panel.HomeTown;
			}
			//「戻る」ボタン
			else if (UIButton.current == ReturnButton)
			{
				// Return plays the cancel sound instead of the click sound and closes the whole
				// panel.
				SeHandler.Play(SystemSeID.Cancel);

				// パネルを閉じる
				Close(null);
			}
			//以下タイトルパネル
			//チームボタン
			else if (UIButton.current == TitleTeamButton)
			{
				SeHandler.Play(SystemSeID.Click);

				// The title sub-buttons only switch the sub-panel and record the choice; they do
				// not change the tab button states.
				TitleTeamPanel.Enable();
				selectTitle = Title.Team;
			}
			//選手ボタン
			else if (UIButton.current == TitlePlayerButton)
			{
				SeHandler.Play(SystemSeID.Click);
				
				TitlePlayerPanel.Enable();
				selectTitle = Title.Player;
			}
			//トーナメントボタン
			else if (UIButton.current == TitleTournamentButton)
			{
				SeHandler.Play(SystemSeID.Click);

				TitleTournamentPanel.Enable();
				selectTitle = Title.Tournament;
			}
		}

		//変化した時の処理
		private void OnChange()
		{
		}

		//初期設定
		public void Setup()
		{
			// The isReady guard stops repeated Setup calls from starting a second fetch after one
			// has completed.
			if (!isReady)
			{
				StartCoroutine(CoRequest());
			}
		}

		//開く
		public void Open()
		{
			// Plays the tween forward and shows the profile panel, matching the profile tab state
			// set in Start.
			tweenProfile.Play(true);
			ProfilePanel.Enable();
		}

		//=================================

		//情報取得
		IEnumerator CoRequest()
		{
			//まとめ
			var serviceList = new ProtocolServiceList();


			//プロフィール取得API登録
			var serviceProfile = new GetBaseBallTeamProfile();
			tournamentID = 0;
			//引数取得


			//引数初期値セット
			var parameters = SceneManager.GetParameter(ScenePattern.OwnerInformationTeamOther);
			if(parameters != null)
			{
				// Element 0 is cast to long as the target team; a second element, if present, is
				// cast to int as the tournament.
				serviceProfile.request.teamID = ( long )parameters[0];
				if(parameters.Length >= 2)
				{
					tournamentID = ( int )parameters[1];
				}
			}
			else
			{
				// Without scene parameters, the player's own team ID from ApplicationModel is
				// used.
				serviceProfile.request.teamID = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			}

			// Cached so that the guild, title, monument and order requests all use the same team.
			teamID = serviceProfile.request.teamID;
			serviceList.Add(serviceProfile);//プロフィール取得API登録完了

			//ギルド情報取得
			var serviceGuild = new GetGuildSummaryInfo();
			serviceGuild.request.teamId = teamID;
			serviceList.Add(serviceGuild);

			//情報取得
			var multiApi = ProtocolManager.RequestMulti(serviceList);
			// The profile and guild requests go out together as one multi-request, and the
			// coroutine waits for both.
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);

			var responseGuild = serviceList.GetServiceResponse<GetGuildSummaryInfo>() as GetGuildSummaryInfo.Response;
			
			if (responseGuild.status == Error.None)
			{

			}
			else
			{
				// On a guild error the input guard is lifted and a server error dialog is shown;
				// the profile response is still processed below.
				WindowManager.InputGuard(false);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseGuild.status);
			}

			//プロフィール指定
			var responseProfile = serviceList.GetServiceResponse<GetBaseBallTeamProfile>() as GetBaseBallTeamProfile.Response;
			if (responseProfile.status == Error.None)
			{
				teamLogo = responseProfile.teamLogo;
				// The guild response goes to the profile panel even when its status was an error.
				ProfilePanel.Setup(responseProfile, teamID, responseGuild);
				FacilityInfoList = responseProfile.facilityInfoList;

				// The flags are decided here before the title request is made; isNPC == 1, for
				// example, disables the title and hometown buttons at once.
				isNPC = false;
				//NPCだったら連覇記録とホームタウンは触らせない
				if(responseProfile.isNPC == 1)
				{
					TitleButton.isEnabled = false; ;
					HomeTownButton.isEnabled = false;
					isNPC = true;
				}
				if(responseProfile.isNeglect == 1)
				{
					isNeglect = true;
				}
				isGetProfile = true;
			}
			else
			{
				WindowManager.InputGuard(false);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseProfile.status);
			}

			//先にプロフィールを取ることで上のボタンのロックを決定
			while (!isGetProfile)
			{
				// Only the success branch above sets isGetProfile, so after a profile error the
				// coroutine stays in this loop.
				yield return null;
			}

			//連覇記録取得
			var service = new GetBaseBallTeamTitle();
			service.request.teamID = teamID;
			ProtocolManager.Request(service);

			// The handler fills all three title sub-panels from the one response and raises
			// isGetTitle only on success.
			service.onReceiveResponse += (response) =>
			{
				var arg = response.responseObject as GetBaseBallTeamTitle.Response;

				//通信が成功した時だけ最新情報に更新
				if (arg.status == Error.None)
				{
					//指定
					TitleTeamPanel.Setup(arg);
					TitlePlayerPanel.Setup(arg);
					TitleTournamentPanel.Setup(arg);
					isGetTitle = true;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(arg.status);
				}
			};
			// As with the profile, a failed title response leaves this loop waiting.
			while (!isGetTitle)
			{
				yield return null;
			}

			//ホームタウン取得
			bool isGetMonumentStatus = false;
			// The monument status arrives through a callback that sets a local flag, which the
			// loop below polls each frame.
			HomeTownSceneWorker.RequestUpdateMonumentStatus(teamID, false, (result) => 
			{
				isGetMonumentStatus = true;
				monumentStatus = result;
			});

			while (!isGetMonumentStatus)
			{
				yield return null;
			}

			//準備完了
			isReady = true;
		}
	}
}
