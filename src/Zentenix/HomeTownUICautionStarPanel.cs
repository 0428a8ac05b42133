/*
 * Shows the star-shortage caution. It listens on the same HomeTownUI stream as
 * HomeTownUICautionPanel but acts only on OpenCoutionPanel cues whose SendMess type is
 * BuildConditionStar. Labels and the close button are found by child name under
 * "Panel_Allstar_Confirmation" in Start. A matching cue fills the needed-star and owned-star
 * labels from the InadequateStar condition, then plays a sound and opens the panel. Zoom is
 * toggled on open and close the same way as in the other caution panel.
 */
using System.Collections.Generic;
using Zentenix.HomeTown;

namespace Zentenix
{
	public class HomeTownUICautionStarPanel : UIElement, ICueReceiver<HomeTownUICue>
	{
		private class WidgetsGroup
		{
			public UILabel kyoutouStar;
			public UILabel haveKyoutouStar;
		}

		private class ButtonGroup
		{
			public UIButton Close;
		}
		
		private Cue.CallBackTable<HomeTownUICue> callBackTable;

		private WidgetsGroup widgets = new WidgetsGroup();

		private ButtonGroup buttons = new ButtonGroup();

		private void Start()
		{
			AddCueReceiver(Cue.Stream.HomeTownUI, this);
			DisableControlButton();
			// Must run before the button array below is built, because buttons.Close is assigned
			// there; otherwise the array would hold null.
			InitializeWidgets();
			
			UIButton[] cancelButton = new UIButton[]
			{
				buttons.Close
			};
			UIButtonDelegater.DelegateAddAll(OnClick, cancelButton);
		}

		private void InitializeWidgets()
		{
			var panel = UnityExtention.FindChild(gameObject, "Panel_Allstar_Confirmation");
			widgets.kyoutouStar = panel.FindChild<UILabel>("Label_Caption_2").NoLocalize();
			widgets.haveKyoutouStar = panel.FindChild<UILabel>("Label_Count").NoLocalize();
			buttons.Close = panel.FindChild<UIButton>("Button_Cancel");
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			RemoveCueReceiver(this);
		}

		private void OnClick()
		{
			// Only the close button is bound, yet the check keeps other UIButton.current values
			// from closing the panel.
			if (buttons.Close == UIButton.current) 
			{
				SeHandler.Instance.Play (1);
				Close ();
			}
		}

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
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<HomeTownUICue>()
				{
					{ HomeTownUICue.Id.OpenCoutionPanel, OnReceivedCue_OpenCoutionPanel },
				};
			}
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_OpenCoutionPanel(HomeTownUICue cue)
		{
			var sendMess = (HomeTownUICautionPanel.SendMess)cue.parameter;
			
			// Other types are ignored here; HomeTownUICautionPanel receives the same cue and
			// handles them.
			if (sendMess.type == HomeTownUICautionPanel.WindowType.BuildConditionStar) {
				UpdateWidgets(sendMess);
				SeHandler.Instance.Play (2);
				Open ();
			}
		}

		private void UpdateWidgets(HomeTownUICautionPanel.SendMess sendMess)
		{
			// On missing data the labels keep their previous text, but the caller still plays the
			// sound and opens the panel.
			if (sendMess == null || sendMess.conditions == null) {
				return;
			}

			KeyValuePair<string, string> condition;
			if (!sendMess.conditions.TryGetValue(FacilityConditionCode.InadequateStar, out condition)) {
				return;
			}
			// Same convention as SendMess: Key is the number wanted and Value the number held.
			var wantKyoutouStar = condition.Key;
			var haveKyoutouStar = condition.Value;
			widgets.kyoutouStar.text = GetText(TextId.TICKET_HOMETOWN_STAR_NEED_COUNT, new Dictionary<TextWildCard, string>
				{
					{TextWildCard.KOTOU_STAR, wantKyoutouStar},
				});
			widgets.haveKyoutouStar.text = GetText(TextId.TICKET_HOMETOWN_STAR_NOW_COUNT, new Dictionary<TextWildCard, string>
			{
				{TextWildCard.ALL_STAR_COUNT, haveKyoutouStar},
			});
		}
	}
}
