/*
 * Plays a queue of story events in the event player scene. Start waits for assets (and in preview
 * mode logs in and adds a top bar), takes either an event list passed as a scene parameter or the
 * event groups held by ApplicationModel, and starts CoProceedEvent or CoProceedEventGroup. For
 * each current event, SetupSlideList classifies it with CheckOperation, which matches the
 * operation code or fallback event ids, and queues slide coroutines through AddSlide. Update
 * switches on skip mode only while no result or login bonus worker is tracked in sceneWorkerList,
 * which OnAddedWorker and OnRemovedWorker maintain. The static game lists on ResultSceneWorker are
 * created in Start, read in SetupSlideList and cleared in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using SpecificOperation = Zentenix.Define.Event.SpecificOperation;
using static Zentenix.Cue;






namespace Zentenix
{
	///////////////////////////////////////////////////////////////////////////
	// <summary>
	// イベント再生ワーカー.
	// </summary>
	///////////////////////////////////////////////////////////////////////////
	public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
	{
		//
		// メソッド
		//
		///////////////////////////////////////////////////////////////////////
		// <summary>
		// 更新開始.
		// </summary>
		///////////////////////////////////////////////////////////////////////
		private IEnumerator Start()
		{
			// Blurs the window first, then waits for assets to load before any event data or scene
			// parameter is read.
			WindowManager.ForceBlur(true);
			yield return WaitForLoadAsset();

			// A preview run has no login session, so it logs in here and waits for it before any
			// request is made further down.
			if(isPreview) {

				// Preview_Workerの場合はログインしていない.
				ProtocolManager.QuickLogin();
				// Yields one frame at a time until the quick login task stops working; the
				// coroutine does not continue until then.
				for( ; QuickLoginTask.IsWorking; )
					yield return null;

				// Adds the top bar scene only when no TopBarSceneWorker exists, so a second top
				// bar is never created.
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if( topBar == null ){
					SceneManager.AddScene( ScenePattern.TopBar );
				}
			}
			// Takes the starting pennant day from the team info; OnReceived_EndUnknownGame can
			// later replace it with the result worker's value.
			PennantDay = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay;

			// Registers for EventPlayer cues so OnReceivedCue is called for this worker.
			AddCueReceiver(Cue.Stream.EventPlayer, this);

			// With no parameter, events come from ApplicationModel's groups and
			// CoProceedEventGroup runs; with a parameter, param[0] is the flat event list and
			// CoProceedEvent runs.
			object[] param = SceneManager.GetParameter(ScenePattern.EventPlayer);
			//引数なしで実行する場合
			if( param == null || 0 == param.Length ) {
				// If ApplicationModel has no group info, eventGroupInfo is left as it was, and the
				// null test below then chooses the flat event list path.
				if( null != MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo )
				{
					// Copies the model's list into a new List, so adding to or removing from the
					// local list does not change ApplicationModel's list.
					eventGroupInfo = new List<EventGroup>(MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo);
				}
			}
			//引数ありで実行する場合
			else {
				// The as cast gives null when param[0] is not a List<EventInfo>.
				var paramEventInfo = param[0] as List<EventInfo>;
				eventInfo = paramEventInfo;
				// The follow user name and the possession flag are read only when at least three
				// parameters are passed. param[2] must be a boxed int, and only the value 1 sets
				// possesion to true.
				if(param.Length >= 3)
				{
					followUserName = param[1] as string;
					possesion = (int)param[2] == 1 ? true:false;
				}
				// Clearing eventGroupInfo forces the flat event list path below, even if a group
				// list was set before.
				eventGroupInfo = null;
			}

			// Fresh static result lists are created before any event plays, because SetupSlideList
			// reads their counts and OnDestroy sets them back to null.
			ResultSceneWorker.CollectiveGameList = new List<GameResult>();
			ResultSceneWorker.LatestGameList = new List<GameResult>();
			ResultSceneWorker.UnknownGameResponse = new GetUnknownGames.Response();

			//イベント情報.
			if( eventGroupInfo == null ) {
				// Builds a text that lists the id and name of each event in the flat list.
				StringBuilder builder = new StringBuilder("\n");
				foreach (EventInfo info in eventInfo)
					builder.AppendFormat("id={0} name={1}\n", info.eventId, info.name);
				// Plays the flat list as a separate coroutine; Start itself then ends after one
				// more frame.
				StartCoroutine(CoProceedEvent());
			}
            //イベントグループ情報.
			else {
				// Builds the same listing per group, numbering the groups from 1 with groupCount.
				StringBuilder builder = new StringBuilder("\n");
				int groupCount = 1;
				foreach (EventGroup group in eventGroupInfo) {
					builder.AppendFormat("GROUP {0}\n", groupCount);
					foreach (EventInfo info in group.eventInfoList)
						builder.AppendFormat("  id={0} name={1}\n", info.eventId, info.name);
					++groupCount;
				}
                // Plays the grouped events as a separate coroutine.
                StartCoroutine(CoProceedEventGroup());
			}

			yield return null;
		}

		private void Update()
		{
			// Skip is allowed only when Root is active, EventSkipHelper reports a skip input,
			// CoProceedEvent has set isProceed, and sceneWorkerList is empty, so no skip happens
			// while a tracked result or login bonus worker is open.
			if(Root!=null && Root.gameObject.activeSelf && MonoBehaviourSingleton<EventSkipHelper>.Instance.InvokeSkip() && isProceed && sceneWorkerList.Count == 0){
				SkipMode = true;
				// Holding either Shift or either Control key at skip time marks the skip as
				// one-shot; CoProceedEvent then ends skip mode after the current event.
				if( Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ||Input.GetKey(KeyCode.RightControl)||Input.GetKey(KeyCode.LeftControl) )
					SkipOneShot = true;
				else SkipOneShot = false;
			}
		}

		public override void OnDestroy()
		{
			// After base cleanup, the static result lists created in Start are set to null so no
			// data is kept after the scene ends.
			base.OnDestroy();

			ResultSceneWorker.CollectiveGameList = null;
			ResultSceneWorker.LatestGameList = null;
			ResultSceneWorker.UnknownGameResponse = null;
		}
		///////////////////////////////////////////////////////////////////////
		// Cueを受け取った時の通知.
		///////////////////////////////////////////////////////////////////////
		public void OnReceivedCue( EventPlayerCue cue )
		{
			//コールバックテーブル生成.
			if(CallBackTable==null) {
				// The callback table is created on the first cue and reused after that. Only
				// EndUnknownGame has a handler registered.
				CallBackTable = new CallBackTable<EventPlayerCue>() {
					{EventPlayerCue.Id.EndUnknownGame, OnReceived_EndUnknownGame},
				};
			}

			// Sends the cue to the handler registered for its id in the table.
			CallBackTable.Execute(cue);
		}
        private void OnReceived_EndUnknownGame(EventPlayerCue cue)
        {
            // When a result worker is still present, its pennant day replaces this worker's
            // PennantDay; either way Call is set to true.
            var resultSceneworker = SceneManager.FindWorker<ResultSceneWorker>();
            if (resultSceneworker != null)
            {
                PennantDay = resultSceneworker.PennantDay;
            }
			Call = true;
        }
		///////////////////////////////////////////////////////////////////////
		// シーンワーカー追加時イベント(オーバーライド).
		///////////////////////////////////////////////////////////////////////
		override public void OnAddedWorker(SceneWorker addedWorker)
		{
			// Base handling runs first, then this worker reacts to the added worker's type; a
			// worker can match more than one check below.
			base.OnAddedWorker(addedWorker);

			// While a result worker is open, this worker's object and Root are marked
			// DontDestroyOnLoad so they outlive a scene load, and the result worker is tracked in
			// sceneWorkerList, which blocks skipping in Update.
			if(addedWorker is ResultSceneWorker){
				DontDestroyOnLoad(gameObject);
				DontDestroyOnLoad(Root.gameObject);
				sceneWorkerList.Add(addedWorker);
			}

			//プレイヤーカード.
			if( addedWorker is BigCardSceneWorker && bigCardPlayerInfo != null ) {
				var bigCardSceneWorker = addedWorker as BigCardSceneWorker;
				// A team id other than -1 that differs from the player's team shows the card as
				// Other; -1 or the player's own team shows it as Full. Example: bigCardTeamId 5
				// with own team 2 gives Other; with own team 5 it gives Full.
				if(bigCardTeamId!=-1 && bigCardTeamId!= MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
				{
					bigCardSceneWorker.SetPlayerInfoExtends( bigCardPlayerInfo, BigCardDispType.Other );
				}
				else {
					bigCardSceneWorker.SetPlayerInfoExtends( bigCardPlayerInfo, BigCardDispType.Full );
				}
				// Parameter differences are passed to the card only when deffParamList has
				// entries.
				if(deffParamList.Count>0)
				{
					bigCardSceneWorker.SetDiffParameter(deffParamList,bigCardPlayerInfo);
				}
			}
			// Login bonus workers are tracked too, so skipping stays off while one is open.
			if(addedWorker is LoginBonusSceneWorker){
				sceneWorkerList.Add(addedWorker);
			}
		}

		///////////////////////////////////////////////////////////////////////
		// シーンワーカー削除時イベント(オーバーライド).
		///////////////////////////////////////////////////////////////////////
		override public void OnRemovedWorker(SceneWorker removedWorker)
		{
			// Reverses OnAddedWorker: tracked workers leave sceneWorkerList, which lets Update
			// allow skipping again once the list is empty.
			base.OnRemovedWorker(removedWorker);

			if(removedWorker is ResultSceneWorker){
				sceneWorkerList.Remove(removedWorker);
			}

			// Resets the big card data to null and -1 so the next big card worker is not filled
			// with this player until new data is set.
			if( removedWorker is BigCardSceneWorker ) {
				bigCardPlayerInfo	= null;
				bigCardTeamId		= -1;
			}

			if(removedWorker is LoginBonusSceneWorker){
				sceneWorkerList.Remove(removedWorker);
			}
		}

		///////////////////////////////////////////////////////////////////////
		// イベントを再生.
		///////////////////////////////////////////////////////////////////////
		IEnumerator CoProceedEvent()
		{
			// Setting isProceed lets Update accept skip input from here on.
			isProceed = true;
			// The loop ends only when eventInfo becomes empty; each pass plays the first event
			// through CoPlayFirstEvent and then handles the currentEvent it left behind.
			while( eventInfo.Count > 0 )
			{
				yield return CoPlayFirstEvent();
				// Server updates are made only in a real run where events are consumed; preview
				// runs and isEventNotConsume runs skip both requests.
				if( !isPreview && !isEventNotConsume )
				{
					// モニュメント状態を更新.
					if( currentEvent.specificOperation == (int)SpecificOperation.SERIF_207 || currentEvent.specificOperation == (int)SpecificOperation.SERIF_238 )
					{
						// The callback receives the monument type, posts a TownDrawCue with it to
						// the UI, and stores it in ApplicationModel.monumentStatus.
						HomeTownSceneWorker.RequestUpdateMonumentStatus( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, true, (int monumentType) => {
							PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.UpdateMonument).With(monumentType));
							MonoBehaviourSingleton<ApplicationModel>.Instance.monumentStatus = monumentType;
						});
					}
					// 依頼の成果を受け取り済みを通知.
					RequestEventConfirmed( currentEvent.userEventId );
				}
				// A one-shot skip lasts for one event, so skip mode and the one-shot flag are both
				// cleared after it.
				if(SkipOneShot)
				{
					SkipMode = false;
					SkipOneShot = false;
				}
			}

			// Closes the scene once every event in the list has played.
			yield return CoCloseScene();
		}

		///////////////////////////////////////////////////////////////////////
		// 
		///////////////////////////////////////////////////////////////////////
		IEnumerator CheckUnknownGame(bool summary = false)
		{

			// With summary true, the watch-transition test below is skipped and the fetches always
			// run as their own conditions allow.
			if(!summary){
				//イベントに番組観戦に移行があるかチェック.
				if( eventGroupInfo.FindAll(
					x=>x.eventInfoList.FindAll(
						y=>y.specificOperation == (int)SpecificOperation.SERIF_216 && y.serifs2 !=0
						|| y.specificOperation == (int)SpecificOperation.SERIF_214
						|| y.specificOperation == (int)SpecificOperation.SERIF_215
						|| y.specificOperation == (int)SpecificOperation.SERIF_231
						).Count > 0).Count > 0 ){
					//番組観戦とペナントクエストがない場合は戻る

					//ペナントクエスト.
					if(eventGroupInfo.FindAll(x=>x.eventInfoList.FindAll(y=>y.specificOperation == (int)SpecificOperation.SPECIFIC_102 || y.specificOperation == (int)SpecificOperation.SPECIFIC_101).Count >0).Count==0
							&& MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay != 7)
					{
						//優勝を決めたか?
						if(eventGroupInfo.FindAll(x => x.eventInfoList.FindAll(
								y => y.specificOperation == (int)SpecificOperation.SPECIFIC_103
								|| y.specificOperation == (int)SpecificOperation.SPECIFIC_104
								|| y.specificOperation == (int)SpecificOperation.SPECIFIC_106
								|| y.specificOperation == (int)SpecificOperation.SPECIFIC_105).Count > 0).Count == 0)
						{
							// Stops without any request when a watch-transition event is present
							// (216 with serifs2 not 0, or 214, 215 or 231; && binds before ||), no
							// group has 101 or 102, the pennant day is not 7, and no group has 103
							// to 106. Example: one event with 214 on pennant day 3 and nothing
							// else ends here.
							yield break;
						}
					}
				}
			}
			//不明試合の取得.
			if( eventGroupInfo.FindAll( 
				x=> x.eventInfoList.FindAll(
				y=>	y.specificOperation == (int)SpecificOperation.SPECIFIC_100
				||  y.specificOperation == (int)SpecificOperation.SPECIFIC_101
				||  y.specificOperation == (int)SpecificOperation.SPECIFIC_102
				||  y.specificOperation == (int)SpecificOperation.SPECIFIC_103
				||  y.specificOperation == (int)SpecificOperation.SPECIFIC_104
				||  y.specificOperation == (int)SpecificOperation.SPECIFIC_105
				||  y.specificOperation == (int)SpecificOperation.SPECIFIC_106
				).Count!=0 ).Count!=0 )
			{
				// Any event with an operation from 100 to 106 in any group triggers a request for
				// unknown games; the callback does nothing, and the coroutine waits for the task
				// to finish.
				GetUnknownGames unknownGame = RequestGetUnknownGames( (res) => {
					});
				yield return WaitTask(unknownGame);
			}
			// An event with operation 224 in any group triggers a daily summary request with 0,
			// the current pennant day and 1; its result is stored in DailySumResult, and the
			// coroutine waits for the task.
			if(eventGroupInfo.FindAll( x=>x.eventInfoList.FindAll(y=>y.specificOperation == (int)SpecificOperation.SERIF_224).Count!=0).Count!=0){
				//2点リードしたか?
				{
					// 先攻のとき.
					GetDailySummaryResult dailysummaryHalf = RequestDailySummary ( 0, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay, 1, (res) =>{
						DailySumResult = res;
					});
					yield return WaitTask(dailysummaryHalf );
				}
			}
		}
		///////////////////////////////////////////////////////////////////////
		// スライドリストを準備.
		///////////////////////////////////////////////////////////////////////

		void SetupSlideList()
		{
			// speakCount is reset before the current event's slides are queued. Slides play in the
			// order AddSlide is called, so the order of calls in each branch matters.
			speakCount = 0;

			// イベント特殊カテゴリの場合.
			if (
				CheckOperation( currentEvent, SpecificOperation.SERIF_1 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_3 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_400 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_401 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_202 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_206 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_205 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_229 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_203 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_237 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_201 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_200 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_210 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_211 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_212 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_213 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_208 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_209 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_702 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_701 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_703 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_704 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_214 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_215 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_216 )
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_217 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_220 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_219 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_218 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_301 ) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_226) 
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_228)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_231)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_227) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_232)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_801) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_802) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_803) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_901) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1001) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1002) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1003) //お知らせに昇格パラメーター
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1021)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1022)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1023)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1024)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1025)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1010)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1026)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_1027)
				|| CheckOperation( currentEvent, SpecificOperation.SERIF_240)
			){
				// Every event in the list above starts with a scene slide; the checks below may
				// add more slides after it.
				AddSlide(CoSceneSlide);

				//勝敗決定の場合.
				if(CheckOperation( currentEvent, SpecificOperation.SERIF_203 ) && currentEvent.effectSet.type > 0  )
				{
					// Conpetiton is true unless the event also matches SERIF_1 (operation SERIF_1
					// or event id 20001). A result slide follows only when effectSet.type is above
					// 0.
					Conpetiton = !CheckOperation( currentEvent, SpecificOperation.SERIF_1 );
					AddSlide(CoResultSlide);	//リザルト演出.
				}

				//優勝の場合.
				if(CheckOperation( currentEvent, SpecificOperation.SERIF_202 ))
				{
					// A SERIF_202 match adds the quest end slide after the scene slide.
					AddSlide(CoPannentQuestEndSlide);	//クエスト終了.
				}

			}
			// ペナントスポット施設の場合.
			else if ( currentEvent.type == 3) {
				// Type 3 events show a facility slide; the building name wildcard is set only when
				// a spec is found for sourceId.
				TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(currentEvent.sourceId);
				if(spec != null){
					SetWildCard( TextWildCard.BUILDING_NAME, spec.CompanyName );
				}
				AddSlide(CoFacilityEventtSlide);	//建物情報表示.
			}
			else if(CheckOperation( currentEvent, SpecificOperation.SPECIFIC_100 )
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_101 )
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_102 )
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_103 )
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_104 )
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_105 )
				|| CheckOperation( currentEvent, SpecificOperation.SPECIFIC_106 )
				//100:セリフひとつ前回の情報
				//101:セリフひとつペナントクエスト
				//102:優勝
				//103:セリフひとつモーメント
				//104:セリフひとつペナントクエスト勝敗
				//105:勝敗2試合
				//106:セリフひとつ節目チーム
				){
					//ひとつも結果が無い場合はへんて
				if(ResultSceneWorker.CollectiveGameList.Count == 0 && ResultSceneWorker.LatestGameList.Count>0)
				{
					// The serifs1 values set here replace the event's own line id before the
					// switch at the end reads serifs1. An empty CollectiveGameList with a
					// non-empty LatestGameList takes priority over the SPECIFIC_102 case.
					currentEvent.serifs1 = 1627;
				}
				else if(currentEvent.specificOperation == (int)SpecificOperation.SPECIFIC_102)
				{
					currentEvent.serifs1 = 1626;
				}
				
				// When the check passes, a speak slide and then a scene slide are queued.
				if( CheckUnknownGame(currentEvent.specificOperation))
				{
					AddSlide(CoSpeakSlide);	//ペナントクエストスライド.
					AddSlide(CoSceneSlide);
				}
				else
				{
					// Otherwise no slide is added here, and the event's image and both line ids
					// are set to 0.
					currentEvent.imageId = 0;
					currentEvent.serifs1 = 0;
					currentEvent.serifs2 = 0;
				}
			}
			else if( CheckOperation(currentEvent, SpecificOperation.SERIF_230))
			{
				// A SERIF_230 event with no line id gets 1630 as its default.
				if(currentEvent.serifs1==0)
				{
					currentEvent.serifs1 = 1630;
				}
				AddSlide(CoSpeakSlide);	//通常スライド.
				AddSlide(CoSceneSlide);
			}
			else if(CheckOperation( currentEvent, SpecificOperation.SERIF_236 ) || currentEvent.eventId == 20038 || CheckOperation( currentEvent, SpecificOperation.SERIF_239 ) )
			{
				// These events queue the scene slide before the speak slide, the reverse of the
				// SERIF_230 order.
				AddSlide(CoSceneSlide);
				AddSlide(CoSpeakSlide);	//通常スライド.

			}
			else if(CheckOperation( currentEvent, SpecificOperation.SERIF_238 ) ) {
				// A SERIF_238 match shows the scene slide, then a picture slide.
				AddSlide(CoSceneSlide);

				AddSlide(CoPictureSlide);	//通常スライド.
			}
			else {
				// Default case: a picture slide when the event has an image, otherwise a speak
				// slide; a result slide is added after either one when effectSet.type is above 0.
				if( currentEvent.imageId != 0 ) {
					AddSlide(CoPictureSlide);	//イメージ表示スライド.
				} else {
					AddSlide(CoSpeakSlide);	//通常スライド.
				}

				if( currentEvent.effectSet.type > 0 ) {
					AddSlide(CoResultSlide);	//リザルト演出.
				}
			}

			// Source type 2 sets the building name wildcard for every branch above, using the same
			// lookup by sourceId as type 3.
			if( currentEvent.sourceType == 2) {
				var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(currentEvent.sourceId);
				if(spec != null){
					SetWildCard( TextWildCard.BUILDING_NAME, spec.CompanyName );
				}
			}

			// Chooses the count shown through USER_VALUE from serifs1, which the branches above
			// may already have changed. Any serifs1 without a case leaves cnt at 0.
			var cnt = 0;
			switch(currentEvent.serifs1)
			{
				case 101:
				case 20001:
					cnt = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
					break;
				// Example: pennantCnt 4 on pennant day 2 gives 3; on day 3 or later it stays 4.
				case 201:
					cnt = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
					if(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay<3)
					{
						cnt--;
					}
					break;
				// The count is one less on every pennant day except day 7.
				case 901:
				case 902:
					cnt = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
					if(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay != 7)
					{
						cnt--;
					}
					break;
				// The count is one less while remainCnt is above 0.
				case 1201:
					cnt = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
					if(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.remainCnt > 0)
					{
						cnt--;
					}
					break;
			}
			// USER_VALUE is set only for a positive count; for example serifs1 201 with pennantCnt
			// 1 on day 2 gives 0, so it is not set here.
			if(cnt > 0 )
			{
				SetWildCard( TextWildCard.USER_VALUE, cnt.ToString() );
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		///////////////////////////////////////////////////////////////////////
		private bool CheckOperation(EventInfo eventInfo, SpecificOperation operation)
		{
			// Casts the stored int to the enum, so an event matches an operation first by its own
			// code.
			SpecificOperation op = (SpecificOperation)eventInfo.specificOperation;
			// デフォルトで、OperationにそのままEvent特殊挙動が当てはまっている
			if(op == operation)
			{
				return true;
			}
			else {
				// When the code differs, some operations also match fixed event ids or id ranges;
				// any operation without a case here, including SPECIFIC_300, matches only by code.
				switch(operation)
				{
						case SpecificOperation.SPECIFIC_100:
							if( eventInfo.eventId == 10102)
								return true;
							break;
						case SpecificOperation.SPECIFIC_101:
							if( eventInfo.eventId == 10103)
								return true;
							break;
						case SpecificOperation.SPECIFIC_102:
							// Two event ids match SPECIFIC_102 here.
							if( eventInfo.eventId == 10104 || eventInfo.eventId == 90001)
								return true;
							break;
						case SpecificOperation.SERIF_200:
							// Event id 10113 also matches SERIF_214 below, so the same event
							// answers true to both checks.
							if( eventInfo.eventId == 10094 || eventInfo.eventId == 10113)
								return true;
							break;
						case SpecificOperation.SERIF_208:
							if( eventInfo.eventId == 10105)
								return true;
							break;
						case SpecificOperation.SERIF_209:
							if( eventInfo.eventId == 10106)
								return true;
							break;
						case SpecificOperation.SERIF_1://ペナントクエストスタート
							if( eventInfo.eventId == 20001 )
								return true;
							break;
						case SpecificOperation.SPECIFIC_300://1局面目
							break;
						case SpecificOperation.SERIF_201://勝敗決定
							// Id ranges include both ends; for example event id 10038 matches
							// SERIF_201 and 10039 matches SERIF_202.
							if(eventInfo.eventId>=10003 && eventInfo.eventId <=10038)
								return true;
							break;
						case SpecificOperation.SERIF_202://優勝決定
							if(eventInfo.eventId>=10039 && eventInfo.eventId <=10056)
								return true;
							break;
						case SpecificOperation.SERIF_203://勝利
							if(eventInfo.eventId>=10069 && eventInfo.eventId <=10079)
								return true;
							break;
						case SpecificOperation.SERIF_205://優勝
							if(eventInfo.eventId == 10086)
								return true;
							break;
						case SpecificOperation.SERIF_204://優勝
							if(eventInfo.eventId == 10091)
								return true;
							break;
						case SpecificOperation.SERIF_206://流星
							if(eventInfo.eventId == 10092 || eventInfo.eventId == 10093)
								return true;
							break;
						case SpecificOperation.SERIF_210://バースデー
							if(eventInfo.eventId >= 10095 && eventInfo.eventId <= 10098)
								return true;
							break;
						case SpecificOperation.SPECIFIC_401://初年度最終試合2
							if( eventInfo.eventId == 20008)
								return true;
							break;
						case SpecificOperation.SPECIFIC_400://初年度最終試合
							if( eventInfo.eventId == 20007)
								return true;
							break;
						case SpecificOperation.SPECIFIC_103:
							if( eventInfo.eventId == 10110)
								return true;
							break;
						case SpecificOperation.SPECIFIC_104:
							if( eventInfo.eventId == 10111)
								return true;
							break;
						case SpecificOperation.SPECIFIC_105:
							if( eventInfo.eventId == 10112)
								return true;
							break;
						case SpecificOperation.SPECIFIC_106:
							if( eventInfo.eventId == 10271)
								return true;
							break;
						case SpecificOperation.SERIF_214:
							if( eventInfo.eventId == 10113)
								return true;
							break;
						case SpecificOperation.SERIF_215:
							if( eventInfo.eventId == 10114)
								return true;
							break;
						case SpecificOperation.SERIF_216:
							if( eventInfo.eventId == 10115)
								return true;
							break;
						case SpecificOperation.SERIF_217:
							if( eventInfo.eventId>=10200 && eventInfo.eventId<=10211)
								return true;
							break;
						case SpecificOperation.SERIF_218:
							if( eventInfo.eventId>=10212 && eventInfo.eventId<=10223)
								return true;
							break;
						case SpecificOperation.SERIF_219:
							if( eventInfo.eventId>=10224 && eventInfo.eventId<=10235)
								return true;
							break;
						case SpecificOperation.SERIF_220:
							if( eventInfo.eventId>=10236 && eventInfo.eventId<=10247)
								return true;
							break;
						case SpecificOperation.SERIF_223:
							if( eventInfo.eventId==10264)
								return true;
							break;
						case SpecificOperation.SERIF_224:
							if( eventInfo.eventId == 10261)
								return true;
							break;
						case SpecificOperation.SERIF_301:
							if( eventInfo.eventId == 20019)
								return true;
							break;
						case SpecificOperation.SERIF_230:
							if( eventInfo.eventId == 20020)
								return true;
							break;
						case SpecificOperation.SERIF_226:
							if( eventInfo.eventId == 10262)
								return true;
							break;
						case SpecificOperation.SERIF_228:
							if( eventInfo.eventId == 10269)
								return true;
							break;
						case SpecificOperation.SERIF_231:
							if( eventInfo.eventId == 10272)
								return true;
							break;
						case SpecificOperation.SERIF_236:
							if( eventInfo.eventId == 20038)
								return true;
							break;
						case SpecificOperation.SERIF_801:
							if( eventInfo.eventId == 30001)
								return true;
							break;
						case SpecificOperation.SERIF_802:
							if( eventInfo.eventId == 30003)
							{

								// Unlike the other cases, a match here also writes the operation
								// into currentEvent, not into the eventInfo argument. Later direct
								// comparisons, such as the one at 207 in CoProceedEvent, then see
								// the new code.
								currentEvent.specificOperation = (int)SpecificOperation.SERIF_802;
								return true;
							}
							break;
						case SpecificOperation.SERIF_803:
							if( eventInfo.eventId == 30004)
							{

								currentEvent.specificOperation = (int)SpecificOperation.SERIF_803;
								return true;
							}
							break;
						case SpecificOperation.SERIF_901:
							if( eventInfo.eventId == 40001)
							{
								currentEvent.specificOperation = (int)SpecificOperation.SERIF_901;
								return true;
							}
							break;
						case SpecificOperation.SERIF_238:
							if( eventInfo.eventId == 10274)
								return true;
							break;
						case SpecificOperation.SERIF_239:
							if( eventInfo.eventId == 20042)
								return true;
							break;
						case SpecificOperation.SERIF_1001:
							if( eventInfo.eventId == 50001)
								return true;
							break;
						case SpecificOperation.SERIF_1002:
							if( eventInfo.eventId == 50002)
							{
								// Event id 50002 is written into currentEvent as SERIF_802, not
								// SERIF_1002. Example: with code 0, the chain in SetupSlideList
								// reaches SERIF_1002, returns true and leaves SERIF_802 in
								// currentEvent.
								currentEvent.specificOperation = (int)SpecificOperation.SERIF_802;
								return true;
							}
							break;
						case SpecificOperation.SERIF_1003:
							if( eventInfo.eventId == 50003)
							{
								// In the same way, event id 50003 leaves SERIF_803 in
								// currentEvent.
								currentEvent.specificOperation = (int)SpecificOperation.SERIF_803;
								return true;
							}
							break;
						case SpecificOperation.SERIF_1021:
							if( eventInfo.eventId == 70001)
								return true;
							break;
						case SpecificOperation.SERIF_1022:
							if( eventInfo.eventId == 70002)
								return true;
							break;
						case SpecificOperation.SERIF_1023:
							if( eventInfo.eventId == 70003)
								return true;
							break;
						case SpecificOperation.SERIF_1024:
							if( eventInfo.eventId == 70004)
								return true;
							break;
						case SpecificOperation.SERIF_1025:
							if( eventInfo.eventId == 70005)
								return true;
							break;
						case SpecificOperation.SERIF_1026:
							if( eventInfo.eventId == 130001)
								return true;
							break;
						case SpecificOperation.SERIF_1027:
							if( eventInfo.eventId == 130002)
								return true;
							break;
						case SpecificOperation.SERIF_240:
							if( eventInfo.eventId == 20046)
								return true;
							break;
						default:
							break;
				}
				// Reached when neither the code nor any fallback event id matches.
				return false;
			}
		}

		///////////////////////////////////////////////////////////////////////
		// スライドを追加.
		///////////////////////////////////////////////////////////////////////
		private void AddSlide(SlideDelegate slide)
		{
			// Appends to slideList, so slides stay in the order they were added.
			slideList.Add(slide);
		}
    }
}
