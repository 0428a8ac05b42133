/*
 * Shows a ticket confirmation dialog driven by cues on the TeamOrganization stream: a TicketDialog
 * cue opens it with a parameter, and a CloseDialogPanel cue plays the close tween. Open stores
 * that parameter for the button callbacks, shows only the content group picked by the dialog type,
 * and hooks up whichever buttons that group has. For CostUp and TeamColorUp, SetTicketData and
 * then ShowTicketNum choose the term row, ticket-use row, caption, colours and visible buttons
 * from the days, ticket count and ball count. Each button plays a sound, turns off the layered
 * window and, depending on the type, posts a follow-up cue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class TeamOrganizationTicketDialog : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<TeamOrganizationCue>
	{
		public class TweenGroup
		{
			/// <summary>
			/// Tween group ids that are passed to the animation play calls for opening and closing.
			/// </summary>
			public const int OpenTicketDialog = 3;
			public const int CloseTicketDialog = 4;
		}

		[System.Serializable]
		public class ContentsBeforeGroup
		{
			public GameObject Contents;
			public UILabel Caption;
			public UIButton OKButton;
			public UIButton CancelButton;
			public UIButton ShopButton;
			public UIButton UseBallButton;
			public List<EffectTermGroup> effectTermList;
			public List<TicketUseGroup> ticketUseList;
			public UILabel Days;
			public UILabel TimeLimit;
		}

		[System.Serializable]
		public class EffectTermGroup
		{
			public GameObject EffectTerm;
			public UILabel Days;
			public UILabel TimeLimit;
		}

		[System.Serializable]
		public class TicketUseGroup
		{
			public GameObject TicketUse;
			public UILabel BeforeTicketCount;
			public UILabel AfterTicketCount;
		}

		private const int TimeLimitDays = 3;
		/// <summary>
		/// Fixed extension threshold for TeamColorUp, whereas CostUp takes its threshold from the
		/// cost-up ticket spec.
		/// </summary>
		private const int DisableExtendDaysTeamColor = 20;

		/// <summary>
		/// Indexed by (int)param.type, so the entries must follow the order of the TicketDialogType
		/// values.
		/// </summary>
		public List<ContentsBeforeGroup> ContentsBeforeList;

		/// <summary>
		/// Set by Open and read by every button callback, so callbacks act on the most recently
		/// opened dialog.
		/// </summary>
		TeamOrganizationCue.TicketDialogParam param = null;

		UIPlayTween playTween;

		/// <summary>
		/// Number of days above which SetTicketData shows the ticket-use row and disables OK
		/// instead of calling ShowTicketNum.
		/// </summary>
		private int disableExtendDays;
		
		void Start()
		{
			AddCueReceiver (Cue.Stream.TeamOrganization, this);

			// Added at runtime. resetOnPlay and includeChildren make each open or close tween
			// restart across the whole hierarchy.
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		/// <summary>
		/// ダイアログ表示.
		/// </summary>
		public void Open(TeamOrganizationCue.TicketDialogParam param)
		{
			this.param = param;
			// The type selects the group, so an out-of-range type throws here.
			ContentsBeforeGroup contents = ContentsBeforeList[(int)param.type];
			foreach (ContentsBeforeGroup before in ContentsBeforeList)
			{
				// Only the selected group stays active, and all the others are hidden.
				NGUITools.SetActive(before.Contents, (contents == before));
			}

			if (contents.OKButton != null)
			{
				EventDelegate.Add(contents.OKButton.onClick, CallBackOK);
			}
			
			if (contents.CancelButton != null)
			{
				EventDelegate.Add(contents.CancelButton.onClick, CallBackCancel);
			}

			if (contents.ShopButton != null)
			{
				EventDelegate.Add(contents.ShopButton.onClick, CallBackShop);
			}

			if (contents.UseBallButton != null)
			{
				EventDelegate.Add(contents.UseBallButton.onClick, CallUseBall);
			}

			//  ダイアログの種類で表示内容を切り替える
			if (this.param.type == TeamOrganizationCue.TicketDialogType.CostUp)
			{
				var costupSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCostupTicketSpec();
				// For example, LimitDays 30 and EffectDays 10 give 20, so a duration of 21 days or
				// more takes the ticket-use path in SetTicketData.
				disableExtendDays = costupSpec.LimitDays - costupSpec.EffectDays;
				SetTicketData(this.param, contents);
			}
			else if (this.param.type == TeamOrganizationCue.TicketDialogType.TeamColorUp)
			{
				disableExtendDays = DisableExtendDaysTeamColor;
				SetTicketData(this.param, contents);
			}
			else if (this.param.type == TeamOrganizationCue.TicketDialogType.CostUpConfirm ||
					this.param.type == TeamOrganizationCue.TicketDialogType.TeamColorConfirm)
			{
				string limitTime = this.param.limitTime;
				// With no limit time given, the expiry shown is the current server time plus
				// param.day days.
				if (string.IsNullOrEmpty(limitTime))
				{
					DateTime now = RealServerTime.GetCurrentRealTime();
					DateTime day = now.AddDays(param.day);
					limitTime = day.ToString("yyyy/MM/dd HH:mm");
				}
				else
				{
					// Only the first two ':' parts are kept and joined with the localized colon,
					// so "12:30" and "12:30:00" both show as hours and minutes.
					string[] times = param.limitTime.Split(':');
					limitTime = times[0] + GetText(TextId.COMM_COLON) + times[1];
				}

				contents.Days.text = GetText(
				                             TextId.TICKET_TEAM_COST_EFFECT,
				                             new Dictionary<TextWildCard, string>
				                             {
					{ TextWildCard.PARAM_3_19, param.day.ToString() },
					{ TextWildCard.PARAM_3_20, limitTime },
				});
				// The confirm types return here, so their text is refreshed without enabling the
				// layered window, playing the open sound or replaying the open tween.
				return;
			}

			gameObject.GetComponent<UILayeredWindow>().EnableLayered();

			SeHandler.Instance.Play(3);
			StartCoroutine(NGUIExtensions.CoAnimationPlayInputGuard(playTween, gameObject, TweenGroup.OpenTicketDialog, null));
		}
		
		/// <summary>
		/// OKボタン押した時の処理.
		/// </summary>
		private void CallBackOK()
		{
			SeHandler.Instance.Play(0);
			gameObject.GetComponent<UILayeredWindow>().DisableLayered();

			switch (param.type)
			{
			case TeamOrganizationCue.TicketDialogType.CostUp:
				// A positive ballCount marks the request as paid with balls rather than tickets.
				param.useBall = param.ballCount > 0;
				PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.CostUpStart).With(param));
				break;
			case TeamOrganizationCue.TicketDialogType.CostUpConfirm:
				break;
			case TeamOrganizationCue.TicketDialogType.LegendUp:
				break;
			case TeamOrganizationCue.TicketDialogType.LegendPlatinum:
				break;
			case TeamOrganizationCue.TicketDialogType.TeamColorUp:
				param.useBall = param.ballCount > 0;
				// TeamColorUp posts on the TeamColor cue type, while CostUp stays on
				// TeamOrganizationCue.
				PostCue(new TeamColorCue(Cue.Category.Data, TeamColorCue.Id.OpenTicketConfirm).With(param));
				break;
			case TeamOrganizationCue.TicketDialogType.TeamColorConfirm:
				PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.CloseTicketConfirm).With(param));
				break;
			}
		}

		/// <summary>
		/// Cancelボタン押した時の処理.
		/// </summary>
		private void CallBackCancel()
		{
			SeHandler.Instance.Play(1);
			gameObject.GetComponent<UILayeredWindow>().DisableLayered();
			
			switch (param.type)
			{
			case TeamOrganizationCue.TicketDialogType.TeamColorUp:
				break;
			case TeamOrganizationCue.TicketDialogType.TeamColorConfirm:
				break;
			}
		}

		/// <summary>
		/// ショップボタン押した時の処理.
		/// </summary>
		private void CallBackShop()
		{
			SeHandler.Instance.Play(0);
			gameObject.GetComponent<UILayeredWindow>().DisableLayered();

			UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
			Collider collider = root.GetComponent<Collider>();
			// The root collider is turned back on when the shop reports its result, whether
			// success or failure.
			collider.enabled = false;
			MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open( (bool resultOk) => 
			{
				collider.enabled = true;
				// Only a successful shop result continues, and it posts the same use-ball
				// confirmation cues that CallUseBall posts.
				if (resultOk)
				{
					switch (param.type)
					{
					case TeamOrganizationCue.TicketDialogType.CostUp:
						//costUp
						PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.CostUpUseBallConfirm).With(param));
						break;
					case TeamOrganizationCue.TicketDialogType.TeamColorUp:
						//teamColor
						PostCue(new TeamColorCue(Cue.Category.Data, TeamColorCue.Id.OpenUseBallConfirm).With(param));
						break;
					}

				}
			});
		}

		/// <summary>
		/// Posts the use-ball confirmation for the current type, and other types do nothing.
		/// </summary>
		private void CallUseBall()
		{
			SeHandler.Instance.Play(0);
			gameObject.GetComponent<UILayeredWindow>().DisableLayered();

			switch (param.type)
			{
			case TeamOrganizationCue.TicketDialogType.CostUp:
				//costUp
				PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.CostUpUseBallConfirm).With(param));
				break;
			case TeamOrganizationCue.TicketDialogType.TeamColorUp:
				//teamColor
				PostCue(new TeamColorCue(Cue.Category.Data, TeamColorCue.Id.OpenUseBallConfirm).With(param));
				break;
			}
		}

		private void SetTicketData(TeamOrganizationCue.TicketDialogParam param, ContentsBeforeGroup content)
		{
			// Every term and ticket-use row is hidden first, so only the rows chosen below end up
			// visible.
			foreach (EffectTermGroup effectTerm in content.effectTermList)
			{
				NGUITools.SetActive(effectTerm.EffectTerm, false);
			}
			foreach (TicketUseGroup ticketUse in  content.ticketUseList)
			{
				NGUITools.SetActive(ticketUse.TicketUse, false);
			}
			content.OKButton.isEnabled = true;
			string termText;
			// A duration of 0 uses the no-period text.
			if (param.day == 0)
			{
				//有効期間なし
				termText = GetText(
				                   TextId.TICKET_TEAM_COST_EFFECT_NO_PERIOD,
				                   new Dictionary<TextWildCard, string>
				                   {
					{ TextWildCard.PARAM_3_19, param.day.ToString() }
				});
			}
			else
			{
				string limitTime;
				if (string.IsNullOrEmpty(this.param.limitTime))
				{
					DateTime now = RealServerTime.GetCurrentRealTime();
					DateTime day = now.AddDays(this.param.day);
					limitTime = day.ToString("yyyy/MM/dd HH:mm");
				}
				else
				{
					string[] times = this.param.limitTime.Split(':');
					limitTime = times[0] + GetText(TextId.COMM_COLON) + times[1];
				}
				termText = GetText(
				                   TextId.TICKET_TEAM_COST_EFFECT,
				                   new Dictionary<TextWildCard, string>
				                   {
					{ TextWildCard.PARAM_3_19, param.day.ToString() },
					{ TextWildCard.PARAM_3_20, limitTime },
				});
			}
			// A duration above 3 days uses term row 0, and anything else uses term row 1. For
			// example, with a threshold of 20, day 7 goes to row 0 and then ShowTicketNum, day 25
			// shows ticket-use row 0 with OK disabled, and day 2 goes to row 1 and then
			// ShowTicketNum.
			if (param.day > 3)
			{
				content.effectTermList[0].Days.text = termText;
				NGUITools.SetActive(content.effectTermList[0].EffectTerm, true);
				if (param.day > disableExtendDays)
				{
					NGUITools.SetActive(content.ticketUseList[0].TicketUse, true);
					// OK is disabled through isEnabled here, whereas ShowTicketNum hides or shows
					// the OK button's GameObject.
					content.OKButton.isEnabled = false;
					int ticketNum = param.ticketNum;
					// A negative count is shown as 0, which also turns the count red.
					if (ticketNum < 0)
					{
						ticketNum = 0;
					}
					Color countColor = new Color32(255, 255, 255, 255);
					if (ticketNum == 0)
					{
						countColor = new Color32(255, 95, 95, 255);
					}
					string ticketCount = ticketNum.ToString();
					if (param.type == TeamOrganizationCue.TicketDialogType.TeamColorUp)
					{
						content.Caption.text = GetText(TextId.TICKET_TEAM_COLOR_TICKET_CONFIRM);
						// The wildcard is set before GetText so that the count is substituted into
						// the ticket-count template.
						SetWildCard(TextWildCard.PARAM_3_321, ticketNum.ToString());
						ticketCount = GetText(TextId.TICKET_TEAM_COLOR_TICKET_NUM);
						content.ticketUseList[0].BeforeTicketCount.color = countColor;
					}
					else
					{
						content.Caption.text = GetText(TextId.TICKET_TEAM_COST_TICKET_CONFIRM);
						SetWildCard(TextWildCard.PARAM_2_318, ticketNum.ToString());
						ticketCount = GetText(TextId.TICKET_TEAM_COST_TICKET_NUM);
						content.ticketUseList[0].BeforeTicketCount.color = countColor;
					}
					content.ticketUseList[0].BeforeTicketCount.text = ticketCount;
				}
				else
				{
					ShowTicketNum(param, content);
				}
				
			}
			else
			{
				content.effectTermList[1].Days.text = termText;
				NGUITools.SetActive(content.effectTermList[1].EffectTerm, true);
				ShowTicketNum(param, content);
			}
		}

		private void ShowTicketNum(TeamOrganizationCue.TicketDialogParam param, ContentsBeforeGroup content)
		{
			string captionText=string.Empty;
			int ticketNum = param.ticketNum;
			// The number subtracted for the after-count: with 5 tickets, a ballCount of 0 shows 4
			// afterwards and a ballCount of 2 shows 3.
			int ballCount = param.ballCount > 0 ? param.ballCount : 1;
			if (param.useBall)
			{
				// When paying with balls and the cost exceeds the held amount in pointInfo.vm, the
				// ticket count is treated as 0, which leads to the insufficient branch below.
				if (param.ballCount > MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
				{
					ticketNum = 0;
				}
			}
			
			if (ticketNum < 0)
			{
				ticketNum = 0;
			}
			string ticketCount = ticketNum.ToString();
			Color countColor = new Color32(255, 255, 255, 255);
			switch (param.type)
			{
			case TeamOrganizationCue.TicketDialogType.CostUp:
				// With a ball cost, the caption and count show the cost and the held amount, and
				// the count turns red when the cost is more than is held.
				if (param.ballCount > 0)
				{
					SetWildCard(TextWildCard.PARAM_4_382, param.ballCount.ToString());
					captionText = TextId.TICKET_TEAM_COST_BALL_CONFIRM;
					string procession = TextManager.GetGameParamterText(TextManager.GameParameterType.YC, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm);
					SetWildCard(TextWildCard.PARAM_5_188, procession);
					ticketCount = GetText(TextId.TICKET_BALL_NUM);
					if (param.ballCount > MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
					{
						countColor = new Color32(255, 95, 95, 255);
					}
				}
				else
				{
					//チケットが０枚なら白ではなく赤にする
					if (ticketNum == 0)
					{
						countColor = new Color32(255, 95, 95, 255);
					}
					captionText = TextId.TICKET_TEAM_COST_TICKET_CONFIRM;
					SetWildCard(TextWildCard.PARAM_3_321, ticketCount);
					ticketCount = GetText(TextId.TICKET_TEAM_COLOR_TICKET_NUM);
				}
				break;
			case TeamOrganizationCue.TicketDialogType.TeamColorUp:
				if (param.ballCount > 0)
				{
					SetWildCard(TextWildCard.PARAM_4_382, param.ballCount.ToString());
					captionText = TextId.TICKET_TEAM_COLOR_BALL_CONFIRM;
					string procession = TextManager.GetGameParamterText(TextManager.GameParameterType.YC, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm);
					SetWildCard(TextWildCard.PARAM_5_188, procession);
					ticketCount = GetText(TextId.TICKET_BALL_NUM);
					if (param.ballCount > MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
					{
						countColor = new Color32(255, 95, 95, 255);
					}
				}
				else
				{
					//チケットが０枚なら白ではなく赤にする
					if (ticketNum == 0)
					{
						countColor = new Color32(255, 95, 95, 255);
					}
					captionText = TextId.TICKET_TEAM_COLOR_TICKET_CONFIRM;
					SetWildCard(TextWildCard.PARAM_3_321, ticketCount);
					ticketCount = GetText(TextId.TICKET_TEAM_COLOR_TICKET_NUM);
				}
				break;
			}
			// The caption changes only when a case chose a text id and a Caption label is
			// assigned.
			if (!string.IsNullOrEmpty(captionText) && content.Caption)
			{
				content.Caption.text = GetText(captionText);
			}

			// With no tickets, row 0 is shown and OK is hidden. For example, a ballCount of 3 with
			// vm 1 shows the shop button, and a ballCount of 1 with vm 3 shows the use-ball
			// button.
			if (ticketNum == 0)
			{
				NGUITools.SetActive(content.ticketUseList[0].TicketUse, true);
				if (param.ballCount > MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
				{
					//足りないのでショップに飛ぶボタンを有効にする
					if (content.ShopButton)
					{
						NGUITools.SetActive(content.ShopButton.gameObject, true);
					}
					if (content.UseBallButton)
					{
						NGUITools.SetActive(content.UseBallButton.gameObject, false);
					}
				}
				else
				{
					//足りている
					if (content.ShopButton)
					{
						NGUITools.SetActive(content.ShopButton.gameObject, false);
					}
					if (content.UseBallButton)
					{
						NGUITools.SetActive(content.UseBallButton.gameObject, true);
					}
				}
				//チケット足りないので決定ボタンを無効に
				NGUITools.SetActive(content.OKButton.gameObject, false);
				content.ticketUseList[0].BeforeTicketCount.text = ticketCount;
				content.ticketUseList[0].BeforeTicketCount.color = countColor;
			}
			else
			{
				// With tickets available, row 1 shows the count before and after use, both
				// purchase buttons are hidden, and OK is shown.
				NGUITools.SetActive(content.ticketUseList[1].TicketUse, true);
				if (content.ShopButton)
				{
					NGUITools.SetActive(content.ShopButton.gameObject, false);
				}
				if (content.UseBallButton)
				{
					NGUITools.SetActive(content.UseBallButton.gameObject, false);
				}
				if (content.OKButton)
				{
					//チケット足りていて有効にする
					NGUITools.SetActive(content.OKButton.gameObject, true);
				}
				content.ticketUseList[1].BeforeTicketCount.text = ticketCount;
				content.ticketUseList[1].BeforeTicketCount.color = countColor;
				content.ticketUseList[1].AfterTicketCount.text = (ticketNum - ballCount).ToString();
			}
		}

		private void ClosePanel()
		{
			// Starts the close tween and turns off the layered window.
			StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, TweenGroup.CloseTicketDialog, null));
			gameObject.GetComponent<UILayeredWindow>().DisableLayered();
		}


		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			// Only TicketDialog and CloseDialogPanel are handled, and other ids are ignored.
			switch ((TeamOrganizationCue.Id)cue.id)
			{
			case TeamOrganizationCue.Id.TicketDialog:
				// If the parameter is not a TicketDialogParam, Open receives null.
				Open(cue.parameter as TeamOrganizationCue.TicketDialogParam);
				break;
			case TeamOrganizationCue.Id.CloseDialogPanel:
				ClosePanel();
				break;
			}
		}
	}
}
