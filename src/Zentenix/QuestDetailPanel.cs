/*
 * Shows a quest's title and description in a popup panel when a DetailPanelOpen cue arrives on the
 * quest cue stream. The panel subscribes in Start and unsubscribes in OnDestroy. While subscribed,
 * it also sets the type icon and then plays the open tween.
 */
namespace Zentenix
{
	public class QuestDetailPanel : MonoBehaviourExtends, ICueReceiver<QuestCue>, ICueReceiverBase
	{
		public UIPlayTween tween;

		public UnityEngine.GameObject rookieIcon;

		public UnityEngine.GameObject detailIcon;

		public UILabel captionLabel;

		public UILabel explanationLabel;

		private Cue.CallBackTable<QuestCue> callBackTable;

		public void OnReceivedCue(QuestCue cue)
		{
			// The callback table is built lazily on the first cue and then reused. DetailPanelOpen
			// is its only entry.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<QuestCue>
				{
					{
						QuestCue.Id.DetailPanelOpen,
						OnReceivedCue_DetailPanelOpen
					}
				};
			}
			callBackTable.Execute(cue);
		}

		private void Start()
		{
			AddCueReceiver(Cue.Stream.Quest, this);
		}

		private void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		public void OnReceivedCue_DetailPanelOpen(QuestCue cue)
		{
			// The cast throws InvalidCastException if the cue carries any other parameter type.
			QuestCue.QuestDetailParam questDetailParam = (QuestCue.QuestDetailParam)cue.parameter;
			// The icon matching the quest type is turned on and the other one off.
			if (questDetailParam.type == Zentenix.Quest.QuestType.Rookie)
			{
				rookieIcon.SetActive(true);
				detailIcon.SetActive(false);
			}
			else
			{
				detailIcon.SetActive(true);
				rookieIcon.SetActive(false);
			}
			captionLabel.text = questDetailParam.questTitle;
			explanationLabel.text = questDetailParam.questDetail;
			// The sound effect and the forward tween run after the labels are filled, so the panel
			// opens already showing its text.
			SeHandler.Instance.Play(3);
			tween.Play(true);
		}
	}
}
