/*
 * Fetches excite match ranking data from the server and hands each result to the UI as a cue. A
 * SelectRanking cue on the ExciteMatch stream posts FirstUpdate on the ExciteMatchRanking stream.
 * FirstUpdate, like SelectNow, runs RoutineUpdate, which starts a ten-minute countdown whose
 * finish callback is RoutineUpdate itself, so the current ranking is fetched again each time the
 * timer ends. SelectTop, SelectFriend and SelectOld each send one request and post the matching
 * Open cue carrying the response. The four request helpers share one shape: send the protocol,
 * then pass the response on when the status is zero, or show a server error for any other status.
 */
namespace Zentenix {
	/// <summary>
	/// 新イベント　ガチマランキング ワーカー.
	/// </summary>
	public class RankingWorker : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<ExciteMatchCue>, ICueReceiver<ExciteMatchRankingCue> {

		/// <summary>
		/// Drives the periodic refresh; RoutineUpdate sets its end time and finish callback on each
		/// run.
		/// </summary>
		public CountDownTimer timer;

		/// <summary>
		/// The class receives two cue types, so it keeps one table for each. Each table is built on
		/// the first cue of its type.
		/// </summary>
		private Cue.CallBackTable<ExciteMatchCue> callBackTable = null;

		private Cue.CallBackTable<ExciteMatchRankingCue> callBackTableRanking = null;


		void Start()
		{
			AddCueReceiver(Cue.Stream.ExciteMatch, this);
			AddCueReceiver(Cue.Stream.ExciteMatchRanking, this);
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		public void OnReceivedCue(ExciteMatchCue cue) {
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<ExciteMatchCue>() {
					{ExciteMatchCue.Id.SelectRanking, OnReceivedCue_Init},
				};
			}
			callBackTable.Execute(cue);
		}

		/// <summary>
		/// The two OnReceivedCue_Init overloads differ by cue type. This one only forwards to the
		/// ranking stream, where the other overload does the work.
		/// </summary>
		private void OnReceivedCue_Init(ExciteMatchCue cue)
		{
			if( ExciteMatchSceneWorker.IS_DEBUG ){
			}
			PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.FirstUpdate));
		}

		public void OnReceivedCue(ExciteMatchRankingCue cue) {
			if (callBackTableRanking == null) {
				callBackTableRanking = new Cue.CallBackTable<ExciteMatchRankingCue>() {
					{ExciteMatchRankingCue.Id.FirstUpdate, OnReceivedCue_Init},
					{ExciteMatchRankingCue.Id.SelectNow, OnReceivedCue_SelectNow},
					{ExciteMatchRankingCue.Id.SelectTop, OnReceivedCue_SelectTop},
					{ExciteMatchRankingCue.Id.SelectFriend, OnReceivedCue_SelectFriend},
					{ExciteMatchRankingCue.Id.SelectOld, OnReceivedCue_SelectOld},
				};
			}
			callBackTableRanking.Execute(cue);
		}

		private void OnReceivedCue_Init(ExciteMatchRankingCue cue)
		{
			if( ExciteMatchSceneWorker.IS_DEBUG ){
			}
			RoutineUpdate();
		}

		//ガチマランキング取得・表示
		void RoutineUpdate() {
			// The timer is restarted before the request is sent, so the next refresh is scheduled
			// even when this request ends in a server error.
			timer.SetEndTime("00:10:00", true, false, true);
			timer.SetFinishCallback( RoutineUpdate );

			//	現在順位情報取得
			RequestGetExciteMatchRanking((response) =>{
				PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.OpenNow)
				        .With(response));
			});
		}

		private void OnReceivedCue_SelectNow(ExciteMatchRankingCue cue)
		{
			if( ExciteMatchSceneWorker.IS_DEBUG ){
			}
			// SelectNow takes the same path as the first update, so it also restarts the
			// ten-minute timer.
			OnReceivedCue_Init (cue);
		}

		//ガチマランキング取得・表示
		private void OnReceivedCue_SelectTop(ExciteMatchRankingCue cue)
		{
			if( ExciteMatchSceneWorker.IS_DEBUG ){
			}
			// The top ranking is fetched once, with no timer, and posted as OpenTop.
			RequestGetExciteMatchRankingTop((response) =>{
				PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.OpenTop)
				        .With(response));
			});
		}

		//ガチマランキング取得・表示
		private void OnReceivedCue_SelectFriend(ExciteMatchRankingCue cue)
		{
			if( ExciteMatchSceneWorker.IS_DEBUG ){
			}
			// The friend ranking is fetched once and posted as OpenFriend.
			RequestGetExciteMatchRankingFriend((response) =>{
				PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.OpenFriend)
				        .With(response));
			});
		}

		//ガチマランキング取得・表示
		private void OnReceivedCue_SelectOld(ExciteMatchRankingCue cue)
		{
			if( ExciteMatchSceneWorker.IS_DEBUG ){
			}
			// The ranking history is fetched once and posted as OpenOld.
			RequestGetExciteMatchRankingHistory((response) =>{
				PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.OpenOld)
				        .With(response));
			});

		}

		/// <summary>
		/// 新イベント　ガチマランキング情報取得.
		/// </summary>
		/// <returns>The request get excite match ranking.</returns>
		/// <param name="onAction">返却用アクション.</param>
		private Zentenix.ProtocolService.GetExciteMatchRanking RequestGetExciteMatchRanking( System.Action< Zentenix.ProtocolService.GetExciteMatchRanking.Response > onAction=null )
		{
			var request = new Zentenix.ProtocolService.GetExciteMatchRanking();
			// The response handler is attached right after the request is passed to
			// ProtocolManager.
			ProtocolManager.Request(request, -1.0f);
			request.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s){
				Zentenix.ProtocolService.GetExciteMatchRanking.Response response = s.responseObject as Zentenix.ProtocolService.GetExciteMatchRanking.Response;
				// A status of 0 counts as success. Any other value goes to the server error
				// dialog, and onAction is not called.
				if (response.status == 0) {
					if (onAction != null) {
						onAction( response );
					}
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				return;
			};
			return request;
		}

		/// <summary>
		/// 新イベント　ガチマランキングｔｏｐ10情報取得.
		/// </summary>
		/// <returns>The request get excite match ranking top.</returns>
		/// <param name="onAction">返却用アクション.</param>
		private Zentenix.ProtocolService.GetExciteMatchRankingTop RequestGetExciteMatchRankingTop( System.Action< Zentenix.ProtocolService.GetExciteMatchRankingTop.Response > onAction=null )
		{
			// Same flow as RequestGetExciteMatchRanking, but for the top list, with its own
			// response type.
			var request = new Zentenix.ProtocolService.GetExciteMatchRankingTop();
			ProtocolManager.Request(request, -1.0f);
			request.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s){
				Zentenix.ProtocolService.GetExciteMatchRankingTop.Response response = s.responseObject as Zentenix.ProtocolService.GetExciteMatchRankingTop.Response;
				if (response.status == 0) {
					if (onAction != null) {
						onAction( response );
					}
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				return;
			};
			return request;
		}

		/// <summary>
		/// 新イベント　ガチマランキングフレンド情報取得.
		/// </summary>
		/// <returns>The request get excite match ranking friend.</returns>
		/// <param name="onAction">返却用アクション.</param>
		private Zentenix.ProtocolService.GetExciteMatchRankingFriend RequestGetExciteMatchRankingFriend( System.Action< Zentenix.ProtocolService.GetExciteMatchRankingFriend.Response > onAction=null )
		{
			// Same flow as RequestGetExciteMatchRanking, but for the friend ranking.
			var request = new Zentenix.ProtocolService.GetExciteMatchRankingFriend();
			ProtocolManager.Request(request, -1.0f);
			request.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s){
				Zentenix.ProtocolService.GetExciteMatchRankingFriend.Response response = s.responseObject as Zentenix.ProtocolService.GetExciteMatchRankingFriend.Response;
				if (response.status == 0) {
					if (onAction != null) {
						onAction( response );
					}
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				return;
			};
			return request;
		}

		/// <summary>
		/// 新イベント　ガチマランキング履歴情報取得.
		/// </summary>
		/// <returns>The request get excite match ranking history.</returns>
		/// <param name="onAction">返却用アクション.</param>
		private Zentenix.ProtocolService.GetExciteMatchRankingHistory RequestGetExciteMatchRankingHistory( System.Action< Zentenix.ProtocolService.GetExciteMatchRankingHistory.Response > onAction=null )
		{
			// Same flow as RequestGetExciteMatchRanking, but for the ranking history.
			var request = new Zentenix.ProtocolService.GetExciteMatchRankingHistory();
			ProtocolManager.Request(request, -1.0f);
			request.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s){
				Zentenix.ProtocolService.GetExciteMatchRankingHistory.Response response = s.responseObject as Zentenix.ProtocolService.GetExciteMatchRankingHistory.Response;
				if (response.status == 0) {
					if (onAction != null) {
						onAction( response );
					}
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				return;
			};
			return request;
		}
	}
}
