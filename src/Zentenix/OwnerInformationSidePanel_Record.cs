using System.Collections;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// The record tab of the player's own owner information: the team's game record by rank
	/// (OwnerInformationRecordPanel_Team). Setup loads it once; the scene waits for isReady and
	/// then opens it.
	/// </summary>
	public class OwnerInformationSidePanel_Record : UIElement
	{
		public OwnerInformationRecordPanel_Team TeamPanel;	//チーム実績パネル
		public UIPlayTween tweenOpen;	//アニメーション

		//状態
		public bool isReady;

		private bool isLoading;
		private bool isOpen;

		public override void OnDestroy()
		{
			TeamPanel = null;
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
			isOpen = true;
			if (tweenOpen != null)
			{
				tweenOpen.Play(true);
			}
			TeamPanel.Enable();
		}

		//閉じる
		public void Disable()
		{
			// The scene disables this tab on every switch, also when it was never opened.
			if (!isOpen)
			{
				return;
			}
			isOpen = false;
			if (tweenOpen != null)
			{
				tweenOpen.Play(false);
			}
			TeamPanel.Disable();
		}

		IEnumerator CoRequest()
		{
			isLoading = true;
			var service = new GetBaseBallTeamGameRecord();
			ProtocolManager.Request(service);
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(service);

			var response = service.responseObject as GetBaseBallTeamGameRecord.Response;
			isLoading = false;
			if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
			{
				TeamPanel.Setup(response.gameRecordList);
				isReady = true;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
			}
		}
	}
}
