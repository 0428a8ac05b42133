using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Event;
using Zentenix.ProtocolService.Param;
using SpecificOperation = Zentenix.Define.Event.SpecificOperation;

namespace Zentenix
{
	public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
	{
		/// <summary>
		/// The pick of the choice panel. Its buttons report 1-based ids, so None (0) means that
		/// nothing has been picked yet.
		/// </summary>
		private enum ChoiceResult
		{
			None = 0,
		}

		/// <summary>
		/// Image ids of eventPanelNameTable with a fixed meaning: 0 is the dummy panel.
		/// </summary>
		private enum EventScreenId
		{
			Dummy = 0,
		}

		///////////////////////////////////////////////////////////////////////
		// イベントグループを再生.
		// Plays the groups in order. eventInfo is the group's own list, so an event is removed
		// from the model's group once played (and the unseen-result scene may remove later ones of
		// the same group); a played group is then empty, which is how the top screen sees that
		// nothing is left to play. Each group is confirmed to the server in one request.
		///////////////////////////////////////////////////////////////////////
		IEnumerator CoProceedEventGroup()
		{
			isProceed = true;
			// Unknown games and the daily summary are read once, before the first event.
			yield return StartCoroutine(CheckUnknownGame());
			foreach (EventGroup group in eventGroupInfo)
			{
				if (group.eventInfoList == null)
				{
					continue;
				}
				CurrentEventGroup = group;
				eventInfo = group.eventInfoList;
				List<long> userEventIds = eventInfo.Select(x => x.userEventId).ToList();
				while (eventInfo.Count > 0)
				{
					yield return CoPlayFirstEvent();
					// モニュメント状態を更新.
					if (!isPreview && !isEventNotConsume
						&& (currentEvent.specificOperation == (int)SpecificOperation.SERIF_207 || currentEvent.specificOperation == (int)SpecificOperation.SERIF_238))
					{
						HomeTownSceneWorker.RequestUpdateMonumentStatus(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, true, (int monumentType) => {
							PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.UpdateMonument).With(monumentType));
							MonoBehaviourSingleton<ApplicationModel>.Instance.monumentStatus = monumentType;
						});
					}
					if (SkipOneShot)
					{
						SkipMode = false;
						SkipOneShot = false;
					}
				}
				// グループの成果を受け取り済みを通知.
				if (!isPreview && !isEventNotConsume)
				{
					RequestEventConfirmed(userEventIds);
				}
			}
			CurrentEventGroup = null;

			yield return CoCloseScene();
		}

		///////////////////////////////////////////////////////////////////////
		// Plays the first event of eventInfo slide by slide, then removes it from the list.
		///////////////////////////////////////////////////////////////////////
		IEnumerator CoPlayFirstEvent()
		{
			secretaryPanel = null;
			currentEvent = eventInfo[0];

			// スライドリストを準備.
			SetupSlideList();

			// スライドを順次再生.
			foreach (SlideDelegate slide in slideList)
			{
				yield return StartCoroutine(slide());
			}

			if (secretaryPanel != null)
				secretaryPanel.Close(true);

			eventInfo.RemoveAt(0);
			slideList.Clear();
		}

		///////////////////////////////////////////////////////////////////////
		// Waits out the conversation, then closes the scene.
		///////////////////////////////////////////////////////////////////////
		IEnumerator CoCloseScene()
		{
			// 会話中は抜けないようにする
			while (secretaryPanel && (secretaryPanel.State == SecretaryPanel.PanelState.Playing || secretaryPanel.State == SecretaryPanel.PanelState.Closing))
			{
				yield return null;
			}
			RemoveCueReceiver(this);
			Destroy(Root.gameObject);
			Destroy(gameObject);
			WindowManager.ForceBlur(false);
			isProceed = false;
		}

		///////////////////////////////////////////////////////////////////////
		// Fetches the original players that the effect details name and that are not stored yet,
		// so the reward lines built afterwards (GetPlayerFullName) can name them. Ends at once when
		// every one is known.
		///////////////////////////////////////////////////////////////////////
		private IEnumerator CoCollectOriginalPlayerPlayerInfo(EventEffectSet effectSet)
		{
			if (effectSet == null || effectSet.detail.IsNullOrEmpty())
			{
				yield break;
			}
			List<long> originalIds = effectSet.detail
				.Where(x => x.type == (int)EffectDetailType.OriginalPlayer && x.id > 0
					&& MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerSpec(x.id) == null)
				.Select(x => x.id).Distinct().ToList();
			if (originalIds.Count == 0)
			{
				yield break;
			}
			// The events are the user's own, so the players are looked up in the user's team.
			var service = ProtocolCommon.GetOriginalPlayerInfo(originalIds);
			yield return WaitTask(service);
		}
	}
}
