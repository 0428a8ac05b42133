/*
 * Fetches the player's in-progress developments, fills one fixed drawer slot per development, and
 * publishes the list to the shared scene data before posting UpdateDevelopInfoList. Initialize
 * does this once and also posts ShowCaution when any development is mid-training; Refresh repeats
 * the fetch and fill when a RefreshDevelopInfoList cue arrives. Resume and cancel cues look up the
 * development in training and send the matching request, with resumeData carrying that entry to
 * the resume response so it can be forwarded in a ResumeTraining cue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// オリジナル選手育成画面のトップパネル.
	/// </summary>
	public class PanelOriginalPlayerTop : CommonPanelBase, ICueReceiverBase, OriginalPlayerSceneWorker.IInitializable, ICueReceiver<OriginalPlayerCue>
	{
		#region UI Data

		[System.Serializable]
		public class UIElements
		{
			/// <summary>育成中リスト</summary>
			public List<GameObject> playerList;
		}

		public UIElements ui;
		public OriginalPlayerItemHolder itemHolder;

		#endregion UI Data

		/// <summary>
		/// 初期化データ.
		/// </summary>
		[System.Serializable]
		public class InitData
		{
			/// <summary>
			/// 初期化タイプ.
			/// </summary>
			public enum INIT_TYPES
			{
				NORMAL,
				DEBUT,
				DEVELOPMENT
			};
			
			public InitData(INIT_TYPES type)
			{
				this.initType = type;
			}

			public INIT_TYPES initType;
		}
		
		private List<PlayerTopDrawerData> dataList;

		#region Unity Life cycle

		private Cue.CallBackTable<OriginalPlayerCue> cueCallbacks = null;

		/// <summary>
		/// Registers for OriginalPlayer cues before the base Start runs; OnDestroy unregisters.
		/// </summary>
		public override void Start()
		{
			AddCueReceiver<OriginalPlayerCue>( Cue.Stream.OriginalPlayer, this );

			base.Start();
		}

		private void Update()
		{
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver( this );
			base.OnDestroy();
		}

		public IEnumerator Initialize()
		{
			// The response callback rebuilds dataList and sets the ticket count and side menu
			// flags in sceneData.
			yield return StartCoroutine( GetOriginalPlayerDevelopmentInfoRequest() );

			int index = 0;
			// Each development fills the slot at its own position, so ui.playerList needs at least
			// as many entries as the server returns; drawer indices are 1-based, e.g. the third
			// slot gets 3.
			foreach( PlayerTopDrawerData d in dataList ) {
				d.index = ( index + 1 );
				yield return StartCoroutine( 
					this.ui.playerList[index].GetComponent<PlayerTopDrawer>().SetData(d, this.itemHolder) );
				index++;
			}

			// isTraining is an int flag where 1 means training is under way.
			var isTraining = dataList.Exists(x => x.opdevInfo.isTraining == 1);
			if(isTraining)
			{
				var cparam = new PanelCaution.InitData();
				cparam.type = PanelCaution.InitData.PANEL_TYPE.RESUME_TRAINING;
				PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ShowCaution).With(cparam));
			}

			// SelectedDevelpmentData is cleared only here, not in Refresh, so a refresh keeps the
			// current selection.
			this.itemHolder.sceneData.DevelopmentList = dataList;
			this.itemHolder.sceneData.SelectedDevelpmentData = null;
			// Posted after sceneData is updated, since SideMenu reads sideMenuParam from it when
			// handling this cue.
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.UpdateDevelopInfoList));

			yield return new WaitForEndOfFrame();
		}

		public void OnReceivedCue(OriginalPlayerCue cue)
		{
			// The table is built on the first cue and reused afterwards; only these four ids have
			// handlers in it.
			if(cueCallbacks == null)
			{
				cueCallbacks = new Cue.CallBackTable<OriginalPlayerCue>
				{
					{ OriginalPlayerCue.Id.ShowDebutWindow, handleCue_DebutClicked },
					{ OriginalPlayerCue.Id.RefreshDevelopInfoList, handleCue_RefreshDevelopInfoList},
					{ OriginalPlayerCue.Id.OnResumeTraining , handleCue_ResumeTraining},
					{ OriginalPlayerCue.Id.OnCancelTraining , handleCue_CancelTraining},
				};	
			}
			cueCallbacks.Execute(cue);
		}

		#endregion

		/// <summary>
		/// デビューをクリックされました.
		/// </summary>
		private void handleCue_DebutClicked(OriginalPlayerCue cue)
		{
			StartCoroutine( _coDebutWindowOpen(cue.parameter) );
		}

		/// <summary>
		/// The development found in training by the last resume or cancel cue; the resume response
		/// reads its opdevInfo.
		/// </summary>
		PlayerTopDrawerData resumeData;
		private void handleCue_ResumeTraining(OriginalPlayerCue cue)
		{
			// Only the first development with isTraining 1 is used; with none, no request is sent.
			resumeData = dataList.Find(x => x.opdevInfo.isTraining == 1);
			if(resumeData != null)
			{
				StartCoroutine(ResumeOriginalPlayerTrainingRequest(resumeData.opdevInfo.playerInfo.originalPlayerId));
			}
		}

		private void handleCue_CancelTraining(OriginalPlayerCue cue)
		{
			resumeData = dataList.Find(x => x.opdevInfo.isTraining == 1);
			if(resumeData != null)
			{
				StartCoroutine(AbortOriginalPlayerTrainingRequest(resumeData.opdevInfo.playerInfo.originalPlayerId));
			}
		}

		/// <summary>
		/// 育成一覧情報を更新する.
		/// </summary>
		private void handleCue_RefreshDevelopInfoList(OriginalPlayerCue cue)
		{
			StartCoroutine(Refresh());
		}

		public IEnumerator Refresh()
		{
			yield return StartCoroutine( GetOriginalPlayerDevelopmentInfoRequest() );
			
			int index = 0;
			foreach( PlayerTopDrawerData d in dataList ) {
				d.index = ( index + 1 );
				yield return StartCoroutine( 
					this.ui.playerList[index].GetComponent<PlayerTopDrawer>().SetData(d, this.itemHolder) );
				index++;
			}

			this.itemHolder.sceneData.DevelopmentList = dataList;
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.UpdateDevelopInfoList));

			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// デビューを行うウィンドウを開く.
		/// </summary>
		private IEnumerator _coDebutWindowOpen(object parameter)
		{
			// The first confirmation panel serves as the debut confirmation, so it must carry
			// PanelConfirmDebutDevelop.
			var activePanel = itemHolder.panelConfirmations[0];
			
			var animation = itemHolder.animationDebut;
			
			// The panel is made fully transparent before it is activated, so its content is not
			// visible while SetData fills it; the debut animation plays only after that.
			activePanel.GetComponent<UIPanel>().alpha = 0;
			NGUITools.SetActive(activePanel, true);
			yield return StartCoroutine(activePanel.GetComponent<PanelConfirmDebutDevelop>().SetData(parameter));
			yield return StartCoroutine(playAnimaion(animation, true));
		}

		#region Request

		private IEnumerator GetOriginalPlayerDevelopmentInfoRequest()
		{
			var service = new GetOriginalPlayerDevelopmentInfo();
			service.onReceiveResponse += this.onReceiveGetOriginalPlayerDevelopmentInfoResponse;
			yield return ProtocolManager.Request(service);
		}

		private void onReceiveGetOriginalPlayerDevelopmentInfoResponse(ProtocolServiceBase service)
		{
			service.onReceiveResponse -= this.onReceiveGetOriginalPlayerDevelopmentInfoResponse;
			var res = (Zentenix.ProtocolService.GetOriginalPlayerDevelopmentInfo.Response)service.responseObject;

			dataList = new List<PlayerTopDrawerData>();
			// Indices start at 1 here, matching what Initialize and Refresh assign.
			int index = 1;
			foreach (Zentenix.ProtocolService.Param.OriginalPlayerDevelopmentInfo item in res.developments)
			{
				PlayerTopDrawerData d = new PlayerTopDrawerData();
				d.opdevInfo = item;
				d.index = index;
				dataList.Add(d);
				index ++;
			}

			this.itemHolder.sceneData.numTickets = res.recoverStaminaTicketNum;

			// Each server flag equals 1 to mean updated; any other value becomes false.
			this.itemHolder.sceneData.sideMenuParam = new SideMenuParam(res.isUpdateDevelopmentInfo == 1, res.isUpdateCadetInfo == 1, res.isUpdateRetireInfo == 1);
		}

		/// <summary>
		/// 育成再開リクエスト
		/// </summary>
		private IEnumerator ResumeOriginalPlayerTrainingRequest(long originalPlayerId)
		{
			var service = new ResumeOriginalPlayerTraining();
			service.request.originalPlayerId = originalPlayerId;
			service.onReceiveResponse += this.onReceiveResumeOriginalPlayerTrainingtResponse;
			yield return ProtocolManager.Request(service);
		}

		private void onReceiveResumeOriginalPlayerTrainingtResponse(ProtocolServiceBase service)
		{
			service.onReceiveResponse -= this.onReceiveResumeOriginalPlayerTrainingtResponse;
			var res = (Zentenix.ProtocolService.ResumeOriginalPlayerTraining.Response)service.responseObject;
			var data = new ResumeTrainingData();
			data.opdevInfo = resumeData.opdevInfo;
			data.resumeResponse = res;
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ResumeTraining).With(data));		
		}

		/// <summary>
		/// 育成中止リクエスト
		/// </summary>
		private IEnumerator AbortOriginalPlayerTrainingRequest(long originalPlayerId)
		{
			var service = new AbortOriginalPlayerTraining();
			service.request.originalPlayerId = originalPlayerId;
			service.onReceiveResponse += this.onReceiveAbortOriginalPlayerTrainingResponse;
			yield return ProtocolManager.Request(service);
		}

		private void onReceiveAbortOriginalPlayerTrainingResponse(ProtocolServiceBase service)
		{
			// Unlike resume, the abort response posts no cue.
			service.onReceiveResponse -= this.onReceiveAbortOriginalPlayerTrainingResponse;
		}
		#endregion Request

	}
}
