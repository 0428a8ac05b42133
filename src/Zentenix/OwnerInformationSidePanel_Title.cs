using System.Collections;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// The title tab of the player's own owner information: the consecutive-title records of the
	/// team, its players and its tournaments, behind three buttons. Setup loads them once; the
	/// scene waits for isReady and then opens it on the last chosen record (team at first).
	/// </summary>
	public class OwnerInformationSidePanel_Title : UIElement
	{
		public UIButton TitleTeamButton;		//チーム
		public UIButton TitlePlayerButton;		//選手
		public UIButton TitleTournamentButton;	//トーナメント

		public OwnerInformationTitlePanel_Team TitleTeamPanel;
		public OwnerInformationTitlePanel_Player TitlePlayerPanel;
		public OwnerInformationTitlePanel_Tournament TitleTournamentPanel;

		public UIPlayTween tweenOpen;	//アニメーション

		//状態
		public bool isReady;

		private bool isLoading;
		private Title selectTitle = Title.Team;

		private enum Title
		{
			Team,
			Player,
			Tournament,
		}

		private void Start()
		{
			EventDelegate.Add(TitleTeamButton.onClick, OnClick);
			EventDelegate.Add(TitlePlayerButton.onClick, OnClick);
			EventDelegate.Add(TitleTournamentButton.onClick, OnClick);
		}

		public override void OnDestroy()
		{
			TitleTeamButton = null;
			TitlePlayerButton = null;
			TitleTournamentButton = null;
			TitleTeamPanel = null;
			TitlePlayerPanel = null;
			TitleTournamentPanel = null;
			tweenOpen = null;
			base.OnDestroy();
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
			ShowTitle(selectTitle);
		}

		private void OnClick()
		{
			SeHandler.Play(SystemSeID.Click);
			if (UIButton.current == TitleTeamButton)
			{
				ShowTitle(Title.Team);
			}
			else if (UIButton.current == TitlePlayerButton)
			{
				ShowTitle(Title.Player);
			}
			else if (UIButton.current == TitleTournamentButton)
			{
				ShowTitle(Title.Tournament);
			}
		}

		private void ShowTitle(Title title)
		{
			selectTitle = title;
			switch (title)
			{
				case Title.Team: TitleTeamPanel.Enable(); break;
				case Title.Player: TitlePlayerPanel.Enable(); break;
				case Title.Tournament: TitleTournamentPanel.Enable(); break;
			}
			// The button of the shown record is the disabled one.
			TitleTeamButton.isEnabled = title != Title.Team;
			TitlePlayerButton.isEnabled = title != Title.Player;
			TitleTournamentButton.isEnabled = title != Title.Tournament;
		}

		IEnumerator CoRequest()
		{
			isLoading = true;
			var service = new GetBaseBallTeamTitle();
			service.request.teamID = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			ProtocolManager.Request(service);
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(service);

			var response = service.responseObject as GetBaseBallTeamTitle.Response;
			isLoading = false;
			if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
			{
				TitleTeamPanel.Setup(response);
				TitlePlayerPanel.Setup(response);
				TitleTournamentPanel.Setup(response);
				isReady = true;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		}
	}
}
