/*
 * Listens on the top-bar cue stream from Start until it is destroyed, and turns news cues into
 * main-menu data cues. An update cue stores the received flow text list and forwards its first
 * entry, or sends a request with no entry when the list is empty. A reset cue sends that same
 * request with no entry. Incoming cues are routed to these handlers through a callback table built
 * on the first cue.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class TopNewsController : MonoBehaviourExtends,
		ICueReceiverBase,
		ICueReceiver<TopBarCue> {

		/**
			published
		 **/
		[System.Serializable]
		public class WidgetGroup
		{
			public UIMarquee Telop;
		}
		public WidgetGroup Widgets;

		/**
			private
		 **/
		private Cue.CallBackTable<TopBarCue> callBackTable;

		private Dictionary<string, Texture2D> cacheTable
			= new Dictionary<string, Texture2D>();

		private string defaultTelop;

		private List<FlowTextInfo> flowTextInfoList;

		private void Start()
		{
			// Pairs with RemoveCueReceiver in OnDestroy, so cues stop arriving once the controller
			// is gone.
			AddCueReceiver(Cue.Stream.TopBar, this);
		}

		void Update()
		{
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		void OnCenter(GameObject go)
		{
			Debug.Log(go);

		}

		public void OnReceivedCue(TopBarCue cue)
		{
			// The table is built once, on the first cue, and later cues reuse it.
			callBackTable = callBackTable ?? new Cue.CallBackTable<TopBarCue>()
			{
				{ TopBarCue.Id.UpdateNews,	OnReceivedCue_UpdateNews },
				{ TopBarCue.Id.ResetNews,	OnReceivedCue_ResetNews },
			};
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_UpdateNews(TopBarCue cue)
		{
			// The as-cast gives null if the cue carries a different parameter type.
			var param = cue.parameter as TopBarCue.UpdateNewsParam;
			UpdateNews(param.flowTextInfoList);
		}

		private void OnReceivedCue_ResetNews(TopBarCue cue)
		{
			// main menu にデータ受け渡しを要求
			PostCue(new MainMenuCue(
				Cue.Category.Data,
				MainMenuCue.Id.UpdateNews));
		}

		private void UpdateNews(List<FlowTextInfo> newFlowTextList)
		{
			flowTextInfoList = newFlowTextList;
			// Only the first entry is posted. For example, a three-item list posts item 0, while
			// the field keeps the whole list.
			if (flowTextInfoList.Count > 0) {
				PostCue(new MainMenuCue(
					Cue.Category.Data,
					MainMenuCue.Id.UpdateNews)
					.With(flowTextInfoList[0]));
			} else {
				PostCue(new MainMenuCue(
					Cue.Category.Data,
					MainMenuCue.Id.UpdateNews));
			}
		}

		private void UpdateTelop(int index, FlowTextInfo info)
		{
			if (info == null) {
				return;
			}
		}

	}
}
