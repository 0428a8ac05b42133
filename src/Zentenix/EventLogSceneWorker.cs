using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// Event log scene worker.
	/// </summary>
	public class EventLogSceneWorker : SceneWorker , ICueReceiver<EventLogCue> {

		/// <summary>
		/// Panel of eventLog.
		/// </summary>
		public EventLogPanel Panel;

		/// <summary>
		/// Event log cue callback table.
		/// </summary>
		private Cue.CallBackTable<EventLogCue> CallBackTable = null;

		/// <summary>
		/// Event log list.
		/// </summary>
		private List<Param.EventLog> EventLogList = new List<Param.EventLog>();

		/// <summary>
		/// Season log list.
		/// </summary>
		private List<Param.EventLog> SeasonLogList = new List<Param.EventLog>();

		/// <summary>
		/// Team log list.
		/// </summary>
		private List<Param.EventLog> TeamLogList = new List<Param.EventLog>();

		/// <summary>
		/// Town log list.
		/// </summary>
		private List<Param.EventLog> TownLogList = new List<Param.EventLog>();

		public static Event.EventLogType SelectedType = Event.EventLogType.None;

		/// <summary>
		/// Topbar scene.
		/// </summary>
		private TopBarSceneWorker topbarScene = null;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private IEnumerator Start()
		{
			// Scene assets must finish loading before the top bar is looked up and the panel is
			// filled.
			yield return WaitForLoadAsset();

			// The top bar is looked up once, before a new one is added, so when it is missing here
			// the help page is not set on this pass and topbarScene stays null.
			var topbar = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topbar == null)
			{
				yield return SceneManager.AddScene(ScenePattern.TopBar);
			}

			if (topbar != null)
			{
				topbar.HelpButton.SetSceneId(Define.UnifiedUrl.Id.EVENT_LOG_SHOW_EVENT_LOG_HELP);
			}

			topbarScene = topbar;

			// The open sound plays only outside preview mode.
			if (SeHandler.Instance != null
					&& !isPreview)
				SeHandler.Instance.Play(4);

			// Registers for EventLog cues before the request, so tab changes and the close cue
			// reach OnReceivedCue; OnDestroy removes the registration.
			AddCueReceiver(Cue.Stream.EventLog, this);

			RequestGetEventLog(res => {

				// Set original value classification.
				EventLogList = new List<Param.EventLog>(res.eventLogs);
				// The per-tab lists are filled once from the same response, so switching tabs
				// never makes another server request.
				SeasonLogList = new List<Param.EventLog>(res.eventLogs.FindAll(x=>x.category == (int)Event.EventLogType.Season).ToList());
				TeamLogList = new List<Param.EventLog>(res.eventLogs.FindAll(x => x.category == (int)Event.EventLogType.Team).ToList());
				TownLogList = new List<Param.EventLog>(res.eventLogs.FindAll(x => x.category == (int)Event.EventLogType.Hometown).ToList());

				// Get textValues(type==5).
				var bPlayerCount = EventLogList.FindAll(e => e.textValues.FindAll(t => t.type == (int)Event.EventLogValueType.Original) != null);
                
				// Collects every OriginalPlayer id across all entries so their details can be
				// fetched in one request before any row is drawn.
				var valueIDList = new List<long>();

				foreach (var item in bPlayerCount)
				{
					valueIDList.AddRange(
						item.textValues.FindAll(t => t.type == (int)Event.EventLogValueType.Original).Select(v => v.value));
				}

				// With no original players the panel opens straight away; with some, it waits for
				// the info request so rows can show names instead of raw ids.
				if (valueIDList.Count > 0)
				{
					// Get original player info.
					ProtocolCommon.GetOriginalPlayerInfo(valueIDList, response => {
						Panel.SetEventLogPanel(EventLogList, true);
						// Input is re-enabled only on the path that waited for the original-player
						// request.
						Basic.AllowInput = true;
						Open();
					});
				}
				else
				{
					Panel.SetEventLogPanel(EventLogList, true);
					Open();
				}
			});
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
		}

		/// <summary>
		/// Raises the scene loaded event.
		/// </summary>
		private void onSceneLoaded()
		{


		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		public override void OnDestroy()
		{
			// The cue receiver is removed on destroy, so cues sent after teardown do not reach
			// this worker.
			base.OnDestroy();
			RemoveCueReceiver(this);
		}

		/// <summary>
		/// Callback of UI CommonFrame close finished.
		/// </summary>
		private void UIECloseFinished()
		{
		}

		/// <summary>
		/// C0s the close event log.
		/// </summary>
		/// <returns>The close event log.</returns>
		private IEnumerator CoCloseEventLog()
		{
			// Waits for the close animation before clearing the help page and terminating the
			// scene.
			yield return Close();

			// ヒーローが表示されているパネルは
			// 数値が切り替わるのが見えるようにディレイを入れます.
			if (topbarScene != null)
			{
				topbarScene.HelpButton.ClearSceneId();
			}

			// The 0.6 second delay lets values on the panel behind visibly change before this
			// scene ends.
			yield return new WaitForSeconds(0.6f);
			TerminateScene();
		}

		/// <summary>
		/// Sets the event log.
		/// </summary>
		private void SetEventLog()
		{
			// The false argument is used for tab switches; only the first fill after loading
			// passes true.
			Panel.SetEventLogPanel(EventLogList, false);
		}

		/// <summary>
		/// Sets the season log.
		/// </summary>
		private void SetSeasonLog()
		{
			Panel.SetEventLogPanel(SeasonLogList, false);
		}

		/// <summary>
		/// Sets the team log.
		/// </summary>
		private void SetTeamLog()
		{
			Panel.SetEventLogPanel(TeamLogList, false);
		}

		/// <summary>
		/// Sets the hometown log.
		/// </summary>
		private void SetHometownLog()
		{
			Panel.SetEventLogPanel(TownLogList, false);
		}

		/// <summary>
		/// Raises the received cue event.
		/// </summary>
		/// <param name="cue">Cue.</param>
		public void OnReceivedCue(EventLogCue cue)
		{
			// The callback table is built lazily on the first cue and reused for every later cue.
			if (CallBackTable == null)
			{
				CallBackTable = new Cue.CallBackTable<EventLogCue>()
				{
					{EventLogCue.Id.ChangeCategory, c=>OnReceivedCue_ChangeCategory((int)c.parameter) },
					{EventLogCue.Id.CloseScene, c=>OnReceivedCue_CloseScene((c)) },
				};
			}

			CallBackTable.Execute(cue);
		}

		/// <summary>
		/// Raises the received cue_ change category event.
		/// </summary>
		/// <param name="type">Type.</param>
		private void OnReceivedCue_ChangeCategory(int type)
		{
			// The values match the Event.EventLogType categories used for filtering; -1 shows the
			// whole log. Any other value is ignored and leaves the current tab and help page
			// unchanged.
			switch (type)
			{
				case -1:
					if (topbarScene != null)
					{
						topbarScene.HelpButton.SetSceneId(Define.UnifiedUrl.Id.EVENT_LOG_SHOW_EVENT_LOG_HELP);
					}
					SetEventLog();
					break;
				case 1:
					if (topbarScene != null)
					{
						topbarScene.HelpButton.SetSceneId(Define.UnifiedUrl.Id.EVENT_LOG_SHOW_SEASON_LOG_HELP);
					}
					SetSeasonLog();
					break;
				case 2:
					if (topbarScene != null)
					{
						topbarScene.HelpButton.SetSceneId(Define.UnifiedUrl.Id.EVENT_LOG_SHOW_TEAM_LOG_HELP);
					}
					SetTeamLog();
					break;
				case 3:
					if (topbarScene != null)
					{
						topbarScene.HelpButton.SetSceneId(Define.UnifiedUrl.Id.EVENT_LOG_SHOW_HOMETOWN_LOG_HELP);
					}
					SetHometownLog();
					break;
			}
		}

		/// <summary>
		/// Raises the received cue_ close scene event.
		/// </summary>
		/// <param name="cue">Cue.</param>
		private void OnReceivedCue_CloseScene(EventLogCue cue)
		{
			// Closing runs as a coroutine because it waits for the animation and a fixed delay.
			StartCoroutine(CoCloseEventLog());
		}

		#region RequestGetEventLog

		/// <summary>
		/// RequestGetEventLog．
		/// </summary>
		/// <param name="onAction">On action.</param>
		private GetEventLog RequestGetEventLog(System.Action<GetEventLog.Response> onAction = null)
		{
			// The response is read from the service object inside the callback, so onAction
			// receives it only after the request completes.
			var service = new GetEventLog();

			ProtocolManager.RequestUsual(service, (s) =>
			{
				if (onAction != null)
				{
					onAction(service.response);
				}
			});

			return service;
		}

		#endregion

		/// <summary>
		/// Dummy data of an event log row.
		/// </summary>
		public class DummyData
		{
			/// <summary>
			/// Sprite name.
			/// </summary>
			public string SpriteName;

			/// <summary>
			/// Date.
			/// </summary>
			public string Date;

			/// <summary>
			/// Explain.
			/// </summary>
			public string Explain;
		}
	}
}
