/*
 * Sets up the quest scene once its assets load. It subscribes to the Quest cue stream, builds a
 * fresh QuestAchievementsInfo, adds a top bar in preview mode when none exists, and raises the top
 * bar depth. It then loads quest data from the server in a fixed order and posts a QuestCue that
 * opens either a requested panel or the main panel. Town camera and root cues follow, depending on
 * saved prefs. The home town button cue lowers the top bar depth and ends the scene, and OnDestroy
 * unsubscribes.
 */
namespace Zentenix
{
	public class QuestSceneWorker : SceneWorker, ICueReceiver<QuestCue>
	{
		/// <summary>
		/// Built on the first cue received and reused for every later cue.
		/// </summary>
		private Cue.CallBackTable<QuestCue> callBackTable;
		public QuestAchievementsInfo Quest;

		public enum StartUpWindow
		{
			Achievements,
			Rookie,
			Pennant,
		}

		public enum StartUpTab
		{
			Result,
			HomeTown,
			PlayerAlbum,
			Other,
		}

		private System.Collections.IEnumerator Start ()
		{
			yield return WaitForLoadAsset ();
			AddCueReceiver (Cue.Stream.Quest, this);
			Quest = new QuestAchievementsInfo ();
			if (isPreview) {
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null) {
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}
			// OnReceivedCue_HomeTown undoes this depth change before it ends the scene.
			WindowManager.ChangeTopBarDepth();
			yield return StartCoroutine (CoQuestInfoFirstSetUp ());
			object[] parameter = SceneManager.GetParameter (ScenePattern.Quest);
			// Only a two-element parameter opens a specific panel: its elements are cast to
			// StartUpWindow and StartUpTab in that order. Any other parameter, or none, opens the
			// main panel.
			if (parameter != null && parameter.Length == 2) {
				var data = new QuestMainPanel.ChangeMainPanelTypes ((StartUpWindow)parameter [0], (StartUpTab)parameter [1], Quest);
				PostCue (new QuestCue (Cue.Category.UI, QuestCue.Id.ToParticularPanel).With (data));
			} else {
				PostCue (new QuestCue (Cue.Category.UI, QuestCue.Id.MainPanelOpen).With (Quest));
			}
			// Each prefs flag, when set, sends false to the town view's camera or root.
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera) {
				PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With (false));
			}
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot) {
				PostCue (new TownDrawCue (Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With (false));
			}
		}

		private void Update () {
		}

		public override void OnDestroy ()
		{
			// Unsubscribing before the base teardown means no cue is delivered to this worker
			// while it is being destroyed.
			RemoveCueReceiver (this);
			base.OnDestroy ();
		}

		public void OnReceivedCue (QuestCue cue)
		{
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<QuestCue> {
					{ QuestCue.Id.HomeTownButtonClick, OnReceivedCue_HomeTown },
				};
			}
			callBackTable.Execute (cue);
		}

		/// <summary>
		/// This is the only cue id in the table.
		/// </summary>
		public void OnReceivedCue_HomeTown (QuestCue cue)
		{
			WindowManager.UndoTopBarDepth();
			TerminateScene();
		}

		/// <summary>
		/// Sends the request and skips onAction if this worker has been destroyed when the reply
		/// arrives. It returns the request so a coroutine can wait on it with WaitTask.
		/// </summary>
		private ProtocolService.GetRookieQuest RequestGetRookieQuest (int type, System.Action<ProtocolService.GetRookieQuest.Response> onAction)
		{
			var request = new ProtocolService.GetRookieQuest ();
			request.request.type = type;
			ProtocolManager.RequestUsual (request, (s) =>
				{
					if (IsDestroied ()) {
						return;
					}
					onAction.Call (request.response);
				});
			return request;
		}

		/// <summary>
		/// Same pattern as RequestGetRookieQuest, for the pennant quest request.
		/// </summary>
		private ProtocolService.GetPennantQuest RequestGetPennantQuest (int type, System.Action<ProtocolService.GetPennantQuest.Response> onAction)
		{
			var request = new ProtocolService.GetPennantQuest ();
			request.request.type = type;
			ProtocolManager.RequestUsual (request, (s) =>
				{
					if (IsDestroied ()) {
						return;
					}
					onAction.Call (request.response);
				});
			return request;
		}

		/// <summary>
		/// Same pattern as RequestGetRookieQuest, for the achievements quest request.
		/// </summary>
		private ProtocolService.GetAchievementsQuest RequestGetAchievementsQuest (int type, System.Action<ProtocolService.GetAchievementsQuest.Response> onAction)
		{
			var request = new ProtocolService.GetAchievementsQuest ();
			request.request.type = type;
			ProtocolManager.RequestUsual (request, (s) =>
				{
					if (IsDestroied ()) {
						return;
					}
					onAction.Call (request.response);
				});
			return request;
		}

		/// <summary>
		/// Same pattern with no type field; the reply goes to SetRookieCheck in
		/// CoRequestGetQuestInfo.
		/// </summary>
		private ProtocolService.GetQuestInfo RequestGetQuestInfo (System.Action<ProtocolService.GetQuestInfo.Response> onAction)
		{
			var request = new ProtocolService.GetQuestInfo ();
			ProtocolManager.RequestUsual (request, (s) =>
				{
					if (IsDestroied ()) {
						return;
					}
					onAction.Call (request.response);
				});
			return request;
		}

		/// <summary>
		/// Requests only while rookieQuestInfo is null, so a second run reuses data already stored
		/// in Quest.
		/// </summary>
		private System.Collections.IEnumerator CoRequestGetRookieQuestInfo ()
		{
			if (Quest.rookieQuestInfo == null) {
				var request = RequestGetRookieQuest(0, (response) =>
				{
					Quest.SetQuestInfo(response.rookieQuestInfo, Zentenix.Quest.QuestType.Rookie);
				});
				yield return WaitTask (request);
			}
		}

		private System.Collections.IEnumerator CoRequestGetPennantQuest ()
		{
			if (Quest.pennantQuestInfo == null) {
				var request = RequestGetPennantQuest(0, (response) =>
					{
						Quest.SetQuestInfo(response.pennantQuestInfo, Zentenix.Quest.QuestType.Pennant);
					});
				yield return WaitTask (request);
			}
		}

		private System.Collections.IEnumerator CoRequestGetAchievementsQuest ()
		{
			if (Quest.achievementsQuestInfo == null) {
				var request = RequestGetAchievementsQuest(0, (response) =>
					{
						Quest.SetQuestInfo(response.achievementsQuestInfo, Zentenix.Quest.QuestType.Achievements);
					});
				yield return WaitTask (request);
			}
		}

		/// <summary>
		/// Unlike the other loaders, this one always sends its request.
		/// </summary>
		private System.Collections.IEnumerator CoRequestGetQuestInfo ()
		{
			var request = RequestGetQuestInfo((response) =>
				{
					Quest.SetRookieCheck(response);
				});
			yield return WaitTask (request);
		}

		/// <summary>
		/// Runs one request at a time. The quest info reply reaches SetRookieCheck before
		/// isRookieClear is read, so rookie quests load only while that flag is false. Pennant and
		/// achievement quests follow, and Start opens a panel only after all of them finish.
		/// </summary>
		private System.Collections.IEnumerator CoQuestInfoFirstSetUp ()
		{
			yield return StartCoroutine (CoRequestGetQuestInfo ());
			if (!Quest.isRookieClear) {
				yield return StartCoroutine (CoRequestGetRookieQuestInfo ());
			}
			yield return StartCoroutine (CoRequestGetPennantQuest ());
			yield return StartCoroutine (CoRequestGetAchievementsQuest ());
		}
	}
}
