using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// The owner tab of the player's own owner information: profile, hometown and record panels
	/// (the OwnerInformationOwnerPanel_* panels) behind three buttons. Setup loads the player's
	/// own team once; the scene waits for isReady before opening it. The button of the open panel
	/// is the disabled one.
	/// </summary>
	public class OwnerInformationSidePanel_Owner : UIElement
	{
		public UIButton ProfileButton;	//プロフィールボタン
		public UIButton HomeTownButton;	//ホームタウンボタン
		public UIButton RecordButton;	//実績ボタン

		public OwnerInformationOwnerPanel_Profile ProfilePanel;		//プロフィールパネル
		public OwnerInformationOwnerPanel_HomeTown HomeTownPanel;	//ホームタウンパネル
		public OwnerInformationOwnerPanel_Record RecordPanel;		//実績パネル

		public UIPlayTween tweenOpen;	//アニメーション

		//状態
		public bool isReady;
		/// <summary>Logo of the player's team, read by the team tab.</summary>
		public int teamLogo;

		private Panel selectPanel = Panel.Profile;
		private long teamID;
		private List<FacilityInfo> facilityInfoList;
		private int monumentStatus;
		private bool isLoading;

		private enum Panel
		{
			Profile,
			HomeTown,
			Record,
		}

		private void Start()
		{
			EventDelegate.Add(ProfileButton.onClick, OnClick);
			EventDelegate.Add(HomeTownButton.onClick, OnClick);
			EventDelegate.Add(RecordButton.onClick, OnClick);
		}

		public override void OnDestroy()
		{
			ProfileButton = null;
			HomeTownButton = null;
			RecordButton = null;
			ProfilePanel = null;
			HomeTownPanel = null;
			RecordPanel = null;
			tweenOpen = null;
			base.OnDestroy();
		}

		/// <summary>
		/// Enables each of the three buttons; the profile panel turns them all off while its
		/// profile is edited.
		/// </summary>
		public void setButtonEnable(bool profile, bool homeTown, bool record)
		{
			ProfileButton.isEnabled = profile;
			HomeTownButton.isEnabled = homeTown;
			RecordButton.isEnabled = record;
		}

		//初期設定
		public void Setup()
		{
			if (!isReady && !isLoading)
			{
				StartCoroutine(CoRequest());
			}
		}

		//開く
		public void Open()
		{
			if (tweenOpen != null)
			{
				tweenOpen.Play(true);
			}
			ShowPanel(selectPanel);
		}

		//閉じる
		public void Disable()
		{
			if (tweenOpen != null)
			{
				tweenOpen.Play(false);
			}
			ProfilePanel.Disable();
			HomeTownPanel.Disable();
			RecordPanel.Disable();
		}

		private void OnClick()
		{
			SeHandler.Play(SystemSeID.Click);
			if (UIButton.current == ProfileButton)
			{
				ShowPanel(Panel.Profile);
			}
			else if (UIButton.current == HomeTownButton)
			{
				ShowPanel(Panel.HomeTown);
			}
			else if (UIButton.current == RecordButton)
			{
				ShowPanel(Panel.Record);
			}
		}

		private void ShowPanel(Panel panel)
		{
			// Leaving a panel disables it first, so each Enable is paired with a Disable.
			if (selectPanel != panel)
			{
				switch (selectPanel)
				{
					case Panel.Profile: ProfilePanel.Disable(); break;
					case Panel.HomeTown: HomeTownPanel.Disable(); break;
					case Panel.Record: RecordPanel.Disable(); break;
				}
			}
			selectPanel = panel;
			switch (panel)
			{
				case Panel.Profile:
					ProfilePanel.Enable();
					break;
				case Panel.HomeTown:
					HomeTownPanel.Enable();
					HomeTownPanel.Setup(facilityInfoList, monumentStatus);
					break;
				case Panel.Record:
					RecordPanel.Enable();
					break;
			}
			setButtonEnable(panel != Panel.Profile, panel != Panel.HomeTown, panel != Panel.Record);
		}

		//情報取得
		IEnumerator CoRequest()
		{
			isLoading = true;
			teamID = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;

			var serviceList = new ProtocolServiceList();
			var serviceProfile = new GetBaseBallTeamProfile();
			serviceProfile.request.teamID = teamID;
			serviceList.Add(serviceProfile);
			var serviceGuild = new GetGuildSummaryInfo();
			serviceGuild.request.teamId = teamID;
			serviceList.Add(serviceGuild);

			var multiApi = ProtocolManager.RequestMulti(serviceList);
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);

			var responseGuild = serviceList.GetServiceResponse<GetGuildSummaryInfo>() as GetGuildSummaryInfo.Response;
			if (responseGuild.status != (int)ErrorCode.StatusCode.SUCCESS)
			{
				WindowManager.InputGuard(false);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseGuild.status);
			}

			var responseProfile = serviceList.GetServiceResponse<GetBaseBallTeamProfile>() as GetBaseBallTeamProfile.Response;
			if (responseProfile.status != (int)ErrorCode.StatusCode.SUCCESS)
			{
				// isReady stays false: the screen waits on an error, as the other side panels do.
				WindowManager.InputGuard(false);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseProfile.status);
				isLoading = false;
				yield break;
			}
			teamLogo = responseProfile.teamLogo;
			facilityInfoList = responseProfile.facilityInfoList;
			ProfilePanel.Setup(responseProfile, teamID, responseGuild);
			RecordPanel.Setup(responseProfile);

			bool isGetMonumentStatus = false;
			HomeTownSceneWorker.RequestUpdateMonumentStatus(teamID, false, (result) =>
			{
				monumentStatus = result;
				isGetMonumentStatus = true;
			});
			while (!isGetMonumentStatus)
			{
				yield return null;
			}

			isLoading = false;
			isReady = true;
		}
	}
}
