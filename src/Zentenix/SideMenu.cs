/*
 * Side menu whose buttons can be disabled as a group and whose new markers follow the update flags
 * in sceneData.sideMenuParam. It listens on the OriginalPlayer cue stream from Start to OnDestroy
 * and handles only UpdateDevelopInfoList.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// サイドメニュー.
	/// </summary> 
	public class SideMenu : MonoBehaviourExtends,ICueReceiverBase, OriginalPlayerSceneWorker.IInputSelectable, ICueReceiver<OriginalPlayerCue>
	{
		public UIButton buttonDevelop;
		public UIButton buttonCandidate;
		public UIButton buttonHistory;
		public UIButton buttonBackToMain;

		public UISprite iconNewDevelop;
		public UISprite iconNewCandidate;
		public UISprite iconNewHistory;
		private Cue.CallBackTable<OriginalPlayerCue> cueCallbacks = null;

		public OriginalPlayerItemHolder itemHolder;
		private void Start()
		{
			AddCueReceiver(Cue.Stream.OriginalPlayer, this);

		}

		private void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		public void OnReceivedCue(OriginalPlayerCue cue)
		{
			if( cueCallbacks == null )
			{
				// Built lazily on the first cue and reused afterwards.
				cueCallbacks = new Cue.CallBackTable<OriginalPlayerCue>
				{
					{ OriginalPlayerCue.Id.UpdateDevelopInfoList, handleCue_UpdateDevelopInfoList},
				};	
			}
			cueCallbacks.Execute(cue);
		}

		/// <summary>
		/// 育成情報を更新する
		/// </summary>
		private void handleCue_UpdateDevelopInfoList(OriginalPlayerCue cue)
		{
			var data = itemHolder.sceneData.sideMenuParam;
			// No flags yet means the markers keep their current state.
			if(data == null)
			{
				return;
			}

			// Each flag shows or hides its own marker.
			NGUITools.SetActive(iconNewDevelop.gameObject, data.isUpdateDevelopmentInfo);
			NGUITools.SetActive(iconNewCandidate.gameObject,  data.isUpdateCadetInfo);
			NGUITools.SetActive(iconNewHistory.gameObject,  data.isUpdateRetireInfo);
		}

		public void SetEnabled(bool b)
		{
			// Only the colliders are toggled, so NGUI stops sending clicks while the buttons keep
			// their look.
			buttonBackToMain.GetComponent<BoxCollider>().enabled = b;
			buttonHistory.GetComponent<BoxCollider>().enabled = b;
			buttonCandidate.GetComponent<BoxCollider>().enabled = b;
			
			buttonDevelop.GetComponent<BoxCollider>().enabled = b;
		}
	}
}
