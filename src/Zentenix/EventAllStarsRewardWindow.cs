using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using System.Linq;
using PresentType = Zentenix.Define.CommonDefine.PresentType;

namespace Zentenix {
	public class EventAllStarsRewardWindow : AppUIWindow {
		private class ButtonGroup {
			public AppUIButton Close;
			public AppUIButton Personal;
			public AppUIButton Guild;
		}

		enum Status {
			Personal,
			Guild,
		}

		#region Member

		private ButtonGroup buttons = new ButtonGroup();
		private GameObject personalArea;
		private GameObject guildArea;
		private Status currentStatus = Status.Guild;

		private AppUIButton personalOpenTween;
		private AppUIButton personalCloseTween;
		private AppUIButton guildOpenTween;
		private AppUIButton guildCloseTween;

		private AppUIScrollViewController guildScrollViewController;
		private AppUIScrollViewController personalScrollViewController;
		private List<GvgAchievedRewardInfo> personalRewards;
		private List<GvgAchievedRewardInfo> guildRewards;
		private long currentPersonalPoint;
		private long currentGuildPoint;

		#endregion

		#region Monobehaviour


		public EventAllStarsRewardWindow( AppUIControl parent, GameObject go ) 
			: base( parent, go, AppUIWindow.Type.None, true, true ) 
		{
			InitializeUI();
		}

		/// <summary>
		/// 初期設定
		/// </summary>
		public void InitializeUI() {
			//閉じるボタン登録
			buttons.Close = GetButton( "Panel_Reward/Side/Button_Close" );
			buttons.Close.onClick += OnClick;

			buttons.Personal = GetButton( "Panel_Reward/Side/Toggle_Personal" );
			buttons.Personal.onClick += OnClick;

			buttons.Guild = GetButton( "Panel_Reward/Side/Toggle_Guild" );
			buttons.Guild.onClick += OnClick;

			personalArea = gameObject.FindGo("Panel_Reward/Reward_Personal");
			guildArea = gameObject.FindGo("Panel_Reward/Reward_Guild");

			personalOpenTween = GetAnimationControlButton("Button_Personal_IN");
			personalCloseTween = GetAnimationControlButton("Button_Personal_Out");
			guildOpenTween = GetAnimationControlButton("Button_Guild_IN");
			guildCloseTween = GetAnimationControlButton("Button_Guild_Out");

			var guildScroll = gameObject.FindGo("Panel_Reward/Reward_Guild/Scroll View");
			var guildScrollBar = gameObject.FindGo("Panel_Reward/Reward_Guild/Scroll Bar");
			guildScrollViewController = new AppUIScrollViewController(guildScroll, guildScrollBar, false);
			var personalScroll = gameObject.FindGo("Panel_Reward/Reward_Personal/Scroll View");
			var personalScrollBar = gameObject.FindGo("Panel_Reward/Reward_Personal/Scroll Bar");
			personalScrollViewController = new AppUIScrollViewController(personalScroll, personalScrollBar, false);
		}

		public override void Dispose() {
			if (this.guildScrollViewController != null) {
				this.guildScrollViewController.Dispose();
				this.guildScrollViewController = null;
			}
			if (this.personalScrollViewController != null) {
				this.personalScrollViewController.Dispose();
				this.personalScrollViewController = null;
			}
			base.Dispose();
		}

		public override void Open( System.Object args ) {
			int[] point = (int[])args;
			this.currentPersonalPoint = point[0];
			this.currentGuildPoint = point[1];

			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoOpen());
		}
		
		IEnumerator CoOpen() {
			//Reward情報をサーバーから取得
			ProtocolServiceList serviceList = new ProtocolServiceList();
			serviceList.Add(CreateServiceGetGvgGuildAchievedRewardInfo());
			serviceList.Add(CreateServiceGetGvgTeamAchievedRewardInfo());

			var multiApi = ProtocolManager.RequestMulti( serviceList, false );
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask( multiApi );

			if(!multiApi.isSuccess) {
				yield break;
			}

			var guildAchievedRewardInfo = serviceList.GetServiceResponse<GetGvgGuildAchievedRewardInfo>() as GetGvgGuildAchievedRewardInfo.Response;

			if (guildAchievedRewardInfo.status != 0) {
				//ギルド対戦ではないのでエラー
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)guildAchievedRewardInfo.status, (button) => {
					this.Close();
				}, false);
				yield break;
			}

			var teamAchievedRewardInfo = serviceList.GetServiceResponse<GetGvgTeamAchievedRewardInfo>() as GetGvgTeamAchievedRewardInfo.Response;

			if (teamAchievedRewardInfo.status != 0) {
				//ギルド対戦ではないのでエラー
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)teamAchievedRewardInfo.status, (button) => {
					this.Close();
				}, false);
				yield break;
			}

			this.guildRewards = guildAchievedRewardInfo.rewardList;
			this.personalRewards = teamAchievedRewardInfo.rewardList;

			base.Open();
			SetupPersonal();
			ChangeStatus(Status.Personal);
		}

		#endregion

		#region Setup

		void SetupGuild() {
			//Guildタブ
			{
				var current = GetLabel("Panel_Reward/Reward_Guild/Label_Point_Guild");
				current.Text = GetText(TextId.EVENT_GVG_GUILD_ACHIEVEMENT_DIALOG_COUNT, new Dictionary<TextWildCard, string>(){ {TextWildCard.Guild_Point,currentGuildPoint.ToString()}}, false);

				var next = GetLabel("Panel_Reward/Reward_Guild/Label_Next_Guild");
				var nextRewards = guildRewards.Where(i => i.point > currentGuildPoint);
				if (nextRewards.Count() == 0) {
					next.Text = string.Empty;
				}
				else {
					var minimalPoint = nextRewards.Select(i => i.point).Min();
					var nextPoint = minimalPoint - currentGuildPoint;
					next.Text = GetText(TextId.EVENT_GVG_ACHIEVEMENT_DIALOG_NEXT_REWARD, new Dictionary<TextWildCard, string>(){ {TextWildCard.Num,nextPoint.ToString()}}, false);
				}

				SetupScrollView(guildScrollViewController, this.guildRewards, currentGuildPoint);
			}
		}

		void SetupPersonal() {
			//Personalタブ
			{
				var current = GetLabel("Panel_Reward/Reward_Personal/Label_Point_Personal");
				current.Text = GetText(TextId.EVENT_GVG_ACHIEVEMENT_DIALOG_COUNT, new Dictionary<TextWildCard, string>(){ {TextWildCard.Event_Point,currentPersonalPoint.ToString() }}, false);

				var next = GetLabel("Panel_Reward/Reward_Personal/Label_Next_Personal");
				var nextRewards = personalRewards.Where(i => i.point > currentPersonalPoint);
				if (nextRewards.Count() == 0) {
					next.Text = string.Empty;
				}
				else {
					var minimalPoint = nextRewards.Select(i => i.point).Min();
					var nextPoint = minimalPoint - currentPersonalPoint;
					next.Text = GetText(TextId.EVENT_GVG_ACHIEVEMENT_DIALOG_NEXT_REWARD, new Dictionary<TextWildCard, string>(){ {TextWildCard.Num,nextPoint.ToString()}}, false);
				}

				SetupScrollView(this.personalScrollViewController, this.personalRewards, this.currentPersonalPoint);
			}
		}

		void SetupScrollView(AppUIScrollViewController scroll, List<GvgAchievedRewardInfo> rewards, long currentPoint) {
			scroll.ResetScrollPosition();
			scroll.RemoveAll();

			var parentScene = (EventAllStarsSceneManager)this.ParentScene;
			var rewardList = parentScene.GetPrefabFromName("reward_list");
			foreach (var reward in rewards) {
				var go = scroll.AddItem(rewardList, false);
				SetupRewardItem(go, reward, currentPoint);
			}

			scroll.Open(true);
		}

		void SetupRewardItem(GameObject itemGo, GvgAchievedRewardInfo info, long currentPoint) {
			if (info.rewards.Count != 1) {
				//ありえない数のプレゼント
				#if ENABLE_DEBUG
				MonoBehaviourSingleton<DialogManager>.Instance.commonDialog.CreateSimpleDialog(new Vector2(220, 200), "ERROR", "info.rewards.Count != 1", new DialogBase.DialogButtonData(DialogDefine.OK, string.Empty, null), null, null);
				#endif
			}

			var pointLabel = itemGo.Find<UILabel>("Label_Count");
			pointLabel.NoLocalize().text = info.point.ToString();
			var reward = info.rewards[0];
			var spriteIcon = itemGo.Find<UISprite>("Icon_Item");
			ItemImageUtility.SetSprite(spriteIcon, ApplicationModel.GetRewardIconSpriteName(ScenePattern.EventAllStars, (PresentType)reward.type, reward.id), false);
			var captionLabel = itemGo.Find<UILabel>("Label_Caption");
			captionLabel.NoLocalize().text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((PresentType)reward.type, reward.id, reward.num);
			var iconClear = itemGo.FindGo("Icon_Clear");
			NGUITools.SetActive(iconClear, info.point <= currentPoint);
		}

		#endregion

		#region UIEvent

		void OnClick(object sender, object args ) {
			if (sender == this.buttons.Close) {
				this.Close();
			}
			else if (sender == this.buttons.Guild) {
				SetupGuild();
				ChangeStatus(Status.Guild);
			}
			else if (sender == this.buttons.Personal) {
				SetupPersonal();
				ChangeStatus(Status.Personal);
			}
		}

		void ChangeStatus(Status newStatus) {
			if (currentStatus == newStatus) return;
			switch (currentStatus) {
				case Status.Guild:
					guildCloseTween.PlayAnimation( AnimationOrTween.Trigger.OnClick );
					break;
				case Status.Personal:
					personalCloseTween.PlayAnimation( AnimationOrTween.Trigger.OnClick );
					break;
			}
			switch (newStatus) {
				case Status.Guild:
					guildOpenTween.PlayAnimation( AnimationOrTween.Trigger.OnClick );
					buttons.Guild.gameObject.GetComponent<UIToggle>().value = true;
					break;
				case Status.Personal:
					personalOpenTween.PlayAnimation( AnimationOrTween.Trigger.OnClick );
					buttons.Personal.gameObject.GetComponent<UIToggle>().value = true;
					break;
			}
			currentStatus = newStatus;
		}

		#endregion

		GetGvgGuildAchievedRewardInfo CreateServiceGetGvgGuildAchievedRewardInfo() {
			return new GetGvgGuildAchievedRewardInfo() {
				request = {
					eventId = (Parent as EventAllStarsSceneManager).GetCurrentEventId(),
				},
			};
		}
		GetGvgTeamAchievedRewardInfo CreateServiceGetGvgTeamAchievedRewardInfo() {
			return new GetGvgTeamAchievedRewardInfo() {
				request = {
					eventId = (Parent as EventAllStarsSceneManager).GetCurrentEventId(),
				},
			};
		}
	}
}
