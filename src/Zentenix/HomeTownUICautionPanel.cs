/*
 * Shows one of several caution windows for home-town facility errors when an OpenCoutionPanel cue
 * arrives on the HomeTownUI stream. The cue carries a SendMess naming the window type and mapping
 * condition codes to wanted/current value pairs. OpenCoutionPanel hides every window group.
 * SetViewData then activates one group, writes the base text plus two lines per condition into its
 * caption, and opens the element. BuildConditionStar messages are left to
 * HomeTownUICautionStarPanel, and BuildConditionYP shows a system dialog instead of a group. Every
 * close button routes to OnClick, and the open/close finish handlers turn zoom off and back on.
 */
using System.Collections.Generic;
using Zentenix.HomeTown;

namespace Zentenix
{
	public class HomeTownUICautionPanel : UIElement, ICueReceiver<HomeTownUICue>
	{
		/// <summary>
		/// Serializable, so each group's objects can be assigned in the Unity inspector. Parent is
		/// the object Clear and SetViewData toggle, and Caption receives the composed message.
		/// </summary>
		[System.Serializable]
		public class CoutionItemBase
		{
			public UnityEngine.GameObject Parent;

			public UILabel Caption;

			public UILabel Title;

			public UIButtonCustom CloseButton;
		}
		
		public CoutionItemBase InadequateYC;

		/// <summary>
		/// Filled by the BuildConditionMP window type, not by a type named InadequateMP.
		/// </summary>
		public CoutionItemBase InadequateMP;

		public CoutionItemBase BuildSpace;

		public CoutionItemBase VacancyTask;

		/// <summary>
		/// Filled by the BuildConditionExpense window type.
		/// </summary>
		public CoutionItemBase BuildCondition;

		public CoutionItemBase ChangeImmediateYC;

		/// <summary>
		/// Shared by the InadequateOwnerLv and InadequateOwnerGrade types, which differ only in the
		/// base text.
		/// </summary>
		public CoutionItemBase InadequateOwnerLv;

		public CoutionItemBase InadequateTownParam;

		/// <summary>
		/// Built lazily by OnReceivedCue on the first cue.
		/// </summary>
		private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;

		public WindowType Type;

		/// <summary>
		/// Each value selects a group or handling in OpenCoutionPanel. The three BuildCondition
		/// types diverge: YP shows a dialog, MP uses InadequateMP, Expense uses BuildCondition, and
		/// Star is skipped here.
		/// </summary>
		public enum WindowType
		{
			InadequateYC,
			BuildSpace,
			VacancyTask,
			BuildConditionYP,
			BuildConditionMP,
			BuildConditionExpense,
			ChangeImmediateYC,
			InadequateOwnerLv,
			InadequateTownParam,
			InadequateOwnerGrade,
			BuildConditionStar
		}

		/// <summary>
		/// Payload of the OpenCoutionPanel cue. In each condition pair, Key is the wanted value
		/// (rendered with isWantVal true) and Value is the current value. The parameterless
		/// constructor leaves conditions null; UpdateWidgets in the star panel returns early in
		/// that case.
		/// </summary>
		public class SendMess
		{
			public WindowType type;

			public Dictionary<FacilityConditionCode, KeyValuePair<string, string>> conditions;

			public SendMess()
			{
			}

			public SendMess(WindowType type)
			{
				conditions = new Dictionary<FacilityConditionCode, KeyValuePair<string, string>>();
				this.type = type;
			}

			/// <summary>
			/// The first pair stored for a code wins. Adding OwnerLevel ("10","7") and then
			/// OwnerLevel ("12","7") keeps ("10","7").
			/// </summary>
			public void AddCondition(FacilityConditionCode code, KeyValuePair<string, string> condition)
			{
				if (!conditions.ContainsKey(code))
				{
					conditions[code] = condition;
				}
			}
		}

		/// <summary>
		/// The eight close buttons share one OnClick handler, which tells them apart through
		/// UIButton.current.
		/// </summary>
		private void Start()
		{
			AddCueReceiver(Cue.Stream.HomeTownUI, this);
			UIButton[] cancelButton = new UIButton[]
			{
				InadequateYC.CloseButton,
				BuildSpace.CloseButton,
				VacancyTask.CloseButton,
				BuildCondition.CloseButton,
				ChangeImmediateYC.CloseButton,
				InadequateOwnerLv.CloseButton,
				InadequateTownParam.CloseButton,
				InadequateMP.CloseButton
			};
			UIButtonDelegater.DelegateAddAll(OnClick, cancelButton);
		}

		/// <summary>
		/// Unregisters from the cue stream so a destroyed panel is no longer called.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			RemoveCueReceiver(this);
		}

		private void OnClick()
		{
			// The click sound plays before the pressed button is identified, so it plays for every
			// bound button.
			SeHandler.Instance.Play(1);
			if (InadequateYC.CloseButton == UIButton.current)
			{
				Close();
			}
			else if (BuildSpace.CloseButton == UIButton.current)
			{
				Close();
			}
			else if (VacancyTask.CloseButton == UIButton.current)
			{
				// Only the VacancyTask close requests fresh home-town info (flag true) before
				// closing.
				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo).With(true));
				Close();
			}
			else if (BuildCondition.CloseButton == UIButton.current)
			{
				Close();
			}
			else if (ChangeImmediateYC.CloseButton == UIButton.current)
			{
				// The building selection is cancelled only when the task confirmation came from a
				// selected building.
				if (InstitutionTaskConfPanel.isFromSelectedBuilding)
				{
					PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
				}
				Close();
			}
			else if (InadequateOwnerLv.CloseButton == UIButton.current)
			{
				Close();
			}
			else if (InadequateTownParam.CloseButton == UIButton.current)
			{
				Close();
			}
			else if(InadequateMP.CloseButton == UIButton.current)
			{
				Close();
			}
		}

		/// <summary>
		/// Posts ChangeEnableZoom true when closing finishes; UIEOpenFinished posts false, so zoom
		/// stays disabled while a caution is shown.
		/// </summary>
		private void UIECloseFinished()
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(true));
		}

		private void UIEOpenFinished()
		{
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(false));
		}

		public void OnReceivedCue(HomeTownUICue cue)
		{
			// The table is built once, with OpenCoutionPanel as its only entry.
			if (callBackTableHTUI == null)
			{
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>
				{
					{
						HomeTownUICue.Id.OpenCoutionPanel,
						OpenCoutionPanel
					}
				};
			}
			callBackTableHTUI.Execute(cue);
		}

		private void OpenCoutionPanel(HomeTownUICue cue)
		{
			// The cast requires cue.parameter to be a SendMess.
			SendMess sendMess = (SendMess)cue.parameter;
			if (sendMess.type == WindowType.BuildConditionStar)
			{
				// Returns before Clear, so a star message leaves this panel's current window
				// untouched.
				return;
			}
			// Hides all groups so that at most one is visible afterwards. The YP branch below
			// still runs Clear but activates no group.
			Clear();
			if (sendMess.type == WindowType.InadequateYC)
			{
				SetViewData(InadequateYC, GetText(TextId.HOMETOWN_INADEQUATE_YC_ERROR), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.BuildSpace)
			{
				SetViewData(BuildSpace, GetText(TextId.HOMETOWN_BUILDSPACE_ERROR), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.VacancyTask)
			{
				SetViewData(VacancyTask, GetText(TextId.HOMETOWN_VACANCYTASK_ERROR), sendMess.conditions);
			}
			else if(sendMess.type==WindowType.BuildConditionYP)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_YP_SHORTAGE_ERROR_CAP), GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR), GetText(TextId.COMM_CLOSE), delegate
				{
					// Input is re-allowed only when the dialog's single button is used.
					Basic.AllowInput = true;
				});
			}
			else if(sendMess.type == WindowType.BuildConditionMP)
			{
				SetViewData(InadequateMP, GetText(TextId.HOMETOWN_BUILDCONDITION_MP_ERROR), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.BuildConditionExpense)
			{
				SetViewData(BuildCondition, GetText(TextId.HOMETOWN_BUILDCONDITION_EXPENSE_ERROR), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.ChangeImmediateYC)
			{
				SetViewData(ChangeImmediateYC, GetText(TextId.HOMETOWN_CHANGEIMMEDIATE_YC_ERROR), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.InadequateOwnerLv)
			{
				SetViewData(InadequateOwnerLv, GetText(TextId.HOMETOWN_ERROR_OWNER_LEVEL_EXPLANATION), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.InadequateOwnerGrade)
			{
				SetViewData(InadequateOwnerLv, GetText(TextId.HOMETOWN_ERROR_OWNER_GRADE_EXPLANATION), sendMess.conditions);
			}
			else if (sendMess.type == WindowType.InadequateTownParam)
			{
				// Picks the GENRE word for the base text from the first matching code, checked in
				// the order Life, Traffic, Economy, Entertainment. The base text is fetched when
				// the call below evaluates its arguments, before SetViewData's per-condition
				// lookups overwrite GENRE.
				if (sendMess.conditions.ContainsKey(FacilityConditionCode.LifeParameter))
				{
					SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_LIFE));
				}
				else if (sendMess.conditions.ContainsKey(FacilityConditionCode.TrafficParameter))
				{
					SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_TRAFFIC));
				}
				else if (sendMess.conditions.ContainsKey(FacilityConditionCode.EconomyParameter))
				{
					SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_ECONOMY));
				}
				else if (sendMess.conditions.ContainsKey(FacilityConditionCode.EntertainmentParameter))
				{
					SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_AMUSEMENT));
				}
				SetViewData(InadequateTownParam, GetText(TextId.HOMETOWN_ERROR_TOWN_PARAMETER_EXPLANATION_WC), sendMess.conditions);
			}
			// The open sound plays for every type that reaches here, including the YP dialog.
			SeHandler.Instance.Play(2);
		}

		private void Clear()
		{
			NGUITools.SetActive(InadequateYC.Parent, false);
			NGUITools.SetActive(BuildSpace.Parent, false);
			NGUITools.SetActive(VacancyTask.Parent, false);
			NGUITools.SetActive(BuildCondition.Parent, false);
			NGUITools.SetActive(ChangeImmediateYC.Parent, false);
			NGUITools.SetActive(InadequateOwnerLv.Parent, false);
			NGUITools.SetActive(InadequateTownParam.Parent, false);
			NGUITools.SetActive(InadequateMP.Parent, false);
		}

		/// <summary>
		/// Starts the caption from baseMess and appends, for each condition except AdequateGrade, a
		/// newline, the wanted text, a newline and the current text. With OwnerLevel ("10","7"),
		/// this gives base, then the cost-level text with LEVEL 10, then the current-level text
		/// with LEVEL 7. The panel opens afterwards.
		/// </summary>
		private void SetViewData(CoutionItemBase itemBase, string baseMess, Dictionary<FacilityConditionCode, KeyValuePair<string, string>> conditions)
		{
			NGUITools.SetActive(itemBase.Parent, true);
			itemBase.Caption.text = baseMess;
			foreach (KeyValuePair<FacilityConditionCode, KeyValuePair<string, string>> condition in conditions)
			{
				if (condition.Key != FacilityConditionCode.AdequateGrade)
				{
					itemBase.Caption.text += "\n";
					itemBase.Caption.text += GetText(condition.Key, condition.Value.Key, true);
					itemBase.Caption.text += "\n";
					itemBase.Caption.text += GetText(condition.Key, condition.Value.Value, false);
				}
			}
			Open();
		}

		/// <summary>
		/// Each branch sets the wildcards for one code before fetching its _WC text, since a
		/// wildcard must be set before the lookup that uses it. Unmatched codes return an empty
		/// string, so SetViewData still adds a newline and an empty line for them.
		/// </summary>
		private string GetText(FacilityConditionCode code, string val, bool isWantVal)
		{
			if (code == FacilityConditionCode.OwnerLevel)
			{
				SetWildCard(TextWildCard.LEVEL, val);
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_OWNER_LEVEL_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_OWNER_LEVEL_WC);
			}
			if (code == FacilityConditionCode.InadequateYp)
			{
				SetWildCard(TextWildCard.YP, val);
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_YP_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_YP_WC);
			}
			if(code == FacilityConditionCode.InadequateMp)
			{
				SetWildCard(TextWildCard.MP, val);
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_MP_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_MP_WC);
			}
			if (code == FacilityConditionCode.LifeParameter)
			{
				// The four town-parameter branches share the same cost and current texts and
				// differ only in the GENRE word.
				SetWildCard(TextWildCard.GENRE_PARAM, val);
				SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_LIFE));
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_TOWN_PARAMETER_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_TOWN_PARAMETER_WC);
			}
			if (code == FacilityConditionCode.TrafficParameter)
			{
				SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_TRAFFIC));
				SetWildCard(TextWildCard.GENRE_PARAM, val);
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_TOWN_PARAMETER_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_TOWN_PARAMETER_WC);
			}
			if (code == FacilityConditionCode.EconomyParameter)
			{
				SetWildCard(TextWildCard.GENRE_PARAM, val);
				SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_ECONOMY));
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_TOWN_PARAMETER_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_TOWN_PARAMETER_WC);
			}
			if (code == FacilityConditionCode.EntertainmentParameter)
			{
				SetWildCard(TextWildCard.GENRE_PARAM, val);
				SetWildCard(TextWildCard.GENRE, GetText(TextId.HOMETOWN_AMUSEMENT));
				if (isWantVal)
				{
					return GetText(TextId.HOMETOWN_COST_TOWN_PARAMETER_WC);
				}
				return GetText(TextId.HOMETOWN_NOW_TOWN_PARAMETER_WC);
			}
			if (code == FacilityConditionCode.OwnerGrade)
			{
				// For owner grade, the wanted value fills OWNER_GRADE and the current value fills
				// BEFORE_WORD.
				if (isWantVal)
				{
					SetWildCard(TextWildCard.OWNER_GRADE, val);
					return GetText(TextId.HOMETOWN_COST_OWNER_GRADE_WC);
				}
				SetWildCard(TextWildCard.BEFORE_WORD, val);
				return GetText(TextId.HOMETOWN_NOW_OWNER_GRADE_WC);
			}
			return string.Empty;
		}
	}
}
