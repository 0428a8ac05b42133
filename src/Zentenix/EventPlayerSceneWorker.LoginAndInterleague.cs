/*
 * Coroutines that play the event scenes for login, the login bonus, unseen game results,
 * study-abroad players and the inter-league season. Most scenes send a server request and wait on
 * it, either by polling a flag set in the request callback or through WaitTask. When SkipMode is
 * set, they return after that request and show nothing. Otherwise they create an event panel and a
 * secretary panel, feed the secretary converted serifs, wait for CoWaitForSecretaryPanel, then
 * close both panels. They share the eventPanel, secretaryPanel, currentEvent, eventInfo and
 * PennantDay fields and the text wildcards. CoSceneUnseenGameList walks the queued eventInfo
 * entries and hands each one to the matching scene coroutine.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Zentenix.Event;


// ゲーム情報、選手情報周り
namespace Zentenix
{
    public partial class EventPlayerSceneWorker : SceneWorker
    {
        //ログインシーン
        private IEnumerator CoSceneLogin()
        {
            int gameCount = 0;
            bool isFinish = false;
            // The request is sent before the SkipMode check, so it goes out even when the scene is
            // skipped; the callback sets isFinish, which the loop below polls once per frame.
            RequestGetResultsList(false, (response) =>
            {
                gameCount = response.win + response.lose + response.draw;

                isFinish = true;
            });
            while (!isFinish) { yield return null; }
            
            if (SkipMode)
            {
                yield break;
            }

            SecretarySerifSet[] newSerifs;

            // Event 20040 uses the fixed serif 20007 and skips the time fetch and the time-of-day
            // wildcard used by every other event.
            if(currentEvent.eventId == 20040)
            {
                newSerifs = ConvertEventSerif(20007);
                if (newSerifs == null)
                {
                    yield break;
                }
            }
            else
            {
                // The game time request is awaited before RealServerTime is read, so the hour
                // below is taken after the request completes.
                var request = ProtocolCommon.RequestGetGameDateTime();
                yield return WaitTask(request);

                System.DateTime now = RealServerTime.GetCurrentRealTime();
                // The current hour is ranked by the login serif selector, and the resulting text
                // becomes the LOGIN_BONUS_TIME_EVENT_NAME wildcard that the serifs may reference.
                SetWildCard(TextWildCard.LOGIN_BONUS_TIME_EVENT_NAME, GetText(LoginSecretarySerif.loginSecretarySerifSelector.Rank(now.Hour)));

                // For example, results of 3 wins, 1 loss and 0 draws give gameCount 4 and use
                // currentEvent.serifs1; a count of 0 uses 20000.
                newSerifs = ConvertEventSerif(gameCount > 0 ? currentEvent.serifs1 : 20000);
                if (newSerifs == null)
                {
                    yield break;
                }
            }

            // The panel arrives through the callback, so secretaryPanel is assigned before Open is
            // called on the next line.
            yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
            {
                secretaryPanel = panel;
            }));
            secretaryPanel.Open();
            secretaryPanel.SetEventSerif(newSerifs);
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            // The secretary panel is closed only when preOwnerLevel is non-zero; otherwise it
            // stays open after this scene.
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel != 0)
            {
                secretaryPanel.Close(true);
            }
            
            // After the dialogue, the application's pointInfo is pushed to the top bar, and the
            // scene waits for that cue to finish.
            var taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo));
            yield return WaitTask(taskPoint);

            yield break;
        }

		private IEnumerator CoSceneLoginBonus()
        {
			// The login bonus scene is not shown when either LoginBonusSkip or SkipMode is set.
			if (LoginBonusSkip) {
				yield break;
			}
			
            if (SkipMode)
            {
                yield break;
			}

            MonoBehaviourSingleton<EventSkipHelper>.Instance.Hide();

            SceneManager.AddScene(ScenePattern.LoginBonus);

            // The first loop waits until the added LoginBonusSceneWorker is registered in
            // sceneWorkerList; without it, the second loop could see no worker yet and return at
            // once.
            while (!(sceneWorkerList.Any(w => w is LoginBonusSceneWorker)))
            {
                yield return null;
            }
            while (sceneWorkerList.Any(w => w is LoginBonusSceneWorker))
            {
                yield return null;
            }
            MonoBehaviourSingleton<EventSkipHelper>.Instance.Show();

            yield break;
        }

		//未見試合結果イベント
		private IEnumerator CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation type)
        {
        	// The method closes any secretary panel left from an earlier scene, then opens the
        	// result scene for the day that matches type and waits until Call becomes true. It
        	// then dispatches each remaining entry in eventInfo.
        	if(secretaryPanel != null)
			{
				secretaryPanel.Close(true);
				secretaryPanel = null;
			}
			
			Call = false;

			sceneWorkerList.Clear();
			
			// Maps type to a result list. UnseenResult uses Today and the team's pennantDay;
			// UnseenResult_Daily uses Collective and the day before (pennantDay 4 gives PennantDay
			// 3); climax and champion types leave PennantDay unchanged.
			Zentenix.Result.ResultListDataType day = Zentenix.Result.ResultListDataType.Today;
			switch(type)
			{
				case Zentenix.Define.Event.SpecificOperation.UnseenResult:			day = Zentenix.Result.ResultListDataType.Today;			PennantDay	= MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay;		break;
				case Zentenix.Define.Event.SpecificOperation.UnseenResult_Daily:		day = Zentenix.Result.ResultListDataType.Collective;		PennantDay	= MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay - 1;	break;
				case Zentenix.Define.Event.SpecificOperation.UnseenResult_Climax:		day = Zentenix.Result.ResultListDataType.Climax1st;															break;
				case Zentenix.Define.Event.SpecificOperation.UnseenResult_Climax2:		day = Zentenix.Result.ResultListDataType.Climax2nd;															break;
				case Zentenix.Define.Event.SpecificOperation.UnseenResult_Climax3:		day = Zentenix.Result.ResultListDataType.Climax3rd;															break;
				case Zentenix.Define.Event.SpecificOperation.UnseenResult_Champion:		day = Zentenix.Result.ResultListDataType.Champion;															break;
			}

			unseenGamefg	= true;
			
            SceneManager.AddScene(ScenePattern.Result, day);
            while(!Call)
            {
                yield return null;
            }
			
			// In the first climax round, if an UnseenResult_Climax2 event is also queued, the
			// result group is ended, and the method returns after the ResultSceneWorker goes away,
			// without dispatching the remaining events.
			if(type == Zentenix.Define.Event.SpecificOperation.UnseenResult_Climax)
			{
				if(eventInfo.FindAll(x => x.specificOperation == ((int)Zentenix.Define.Event.SpecificOperation.UnseenResult_Climax2)).Count > 0)
				{
					PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.GroupEnd));
					while (SceneManager.FindWorker<ResultSceneWorker>() != null)
					{
						yield return null;
					}
					yield break;
				}
			}
			
			if (eventGroupInfo != null && eventGroupInfo.Count > 0)
            {
            	// Dispatch starts at index 1; entry 0 is never handled by this loop.
            	if (eventInfo.Count > 1)
            	{
            		currentEvent = eventInfo[1];
            	}
            	// ChangeActiveWorker is called repeatedly until Root is active in the hierarchy,
            	// so the event panels below have a visible parent.
            	while (!Root.gameObject.activeInHierarchy)
            	{
            		SceneManager.ChangeActiveWorker<EventPlayerSceneWorker>(true);
            	}
            	
				// oldCount remembers count from the previous pass, so the check after the switch
				// can tell whether this pass advanced the index.
				int count = 1;
				int oldCount = 1;
				
				while(eventInfo.Count > count)
				{
					currentEvent = eventInfo[count];

					// Drops DAILY_SUMMARY when PennantDay is 3 and the team day is 4, and drops
					// CLIMAX_SUMMARY when PennantDay differs from the team day. RemoveAt shifts
					// the next entry into count, so the loop continues without incrementing.
					if ((CheckOperation(currentEvent, Define.Event.SpecificOperation.DAILY_SUMMARY)
						 && PennantDay == 3
						 && MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 4)
						|| (CheckOperation(currentEvent, Define.Event.SpecificOperation.CLIMAX_SUMMARY)
							&& PennantDay != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay))
					{
						eventInfo.RemoveAt(count);
						continue;
					}
					// The UILayeredWindow on MainPanel is destroyed and re-added for every event,
					// so each scene starts with a fresh component bound to MainPanel.
					UnityEngine.Object.DestroyImmediate(MainPanel.GetComponent<UILayeredWindow>());
					this.MainPanel.gameObject.AddComponent<UILayeredWindow>().Panel = MainPanel;

					// The named cases play their scene and leave count unchanged. The default case
					// plays the daily summary for summary-flagged events, or for events 10264 and
					// 10261 with operation 0; for any other event it advances count instead.
					switch(eventInfo[count].specificOperation)
					{
						case (int)Zentenix.Define.Event.SpecificOperation.DAILY_SUMMARY:
						case (int)Zentenix.Define.Event.SpecificOperation.CLIMAX_SUMMARY:			yield return StartCoroutine(CoSceneDailySummary());						break;
						case (int)Zentenix.Define.Event.SpecificOperation.INTERLEAGUE_RESULT:		yield return StartCoroutine(CoSceneInterleagueMatchResult());			break;
						case (int)Zentenix.Define.Event.SpecificOperation.INTERLEAGUE_RESULT_HALF:	yield return StartCoroutine(CoSceneInterleagueResultHalf());			break;
						case (int)Zentenix.Define.Event.SpecificOperation.MOVE_TO_NEXT:				yield return StartCoroutine(CoSceneChampionResult());					break;
						case (int)Zentenix.Define.Event.SpecificOperation.PLAYOFF_RESULT:			yield return StartCoroutine(CoSceneClimaxResult());						break;
						case (int)Zentenix.Define.Event.SpecificOperation.RECOVERY_SUMMARY:			yield return StartCoroutine(CoSceneStrengtheningResult());				break;
						case (int)Zentenix.Define.Event.SpecificOperation.ADDED_ENTRY:
						case (int)Zentenix.Define.Event.SpecificOperation.ADD_LEGGUE:
						case (int)Zentenix.Define.Event.SpecificOperation.ADD_LEGGUE_HALF:
						case (int)Zentenix.Define.Event.SpecificOperation.ADD_LEGGUE_END:
						case (int)Zentenix.Define.Event.SpecificOperation.PRESENTATION_OF_VENUE:	yield return StartCoroutine(CoSceneComebackResult());					break;
						case (int)Zentenix.Define.Event.SpecificOperation.DAILY_MVP:				yield return StartCoroutine(CoSceneDailyMVP(false));					break;
						case (int)Zentenix.Define.Event.SpecificOperation.INTERLEAGUE_MVP:			yield return StartCoroutine(CoSceneInterleagueMVP());					break;
						case (int)Zentenix.Define.Event.SpecificOperation.SEASON_MVP:				yield return StartCoroutine(CoSceneSeasonMVP(-1));						break;
						default:
							if ((CheckOperation(currentEvent, Define.Event.SpecificOperation.DAILY_SUMMARY) ||
								 CheckOperation(currentEvent, Define.Event.SpecificOperation.CLIMAX_SUMMARY) ||
								 currentEvent.eventId == 10264 || currentEvent.eventId == 10261) &&
								currentEvent.specificOperation == 0)
							{
								yield return StartCoroutine(CoSceneDailySummary());
							} else {
								++count;
							}
							break;
					}
					
					//動いていない場合は読み飛ばし
					if( count != oldCount )
					{
						oldCount = count;
					}
					else
					{
						eventInfo.RemoveAt(count);
					}
					
					// Waits while the event panel is still playing or closing, so Close is not
					// called in the middle of an animation.
					while((eventPanel && (eventPanel.State == EventPanel.PanelState.Playing || eventPanel.State == EventPanel.PanelState.Closing))) { yield return null; }
					if(eventPanel != null)
					{
						eventPanel.Close();
					}
					
					// The secretary panel is closed after every event, but the field keeps its
					// reference.
					if(secretaryPanel != null)
					{
						secretaryPanel.Close(true);
					}
				}
				
				// The layered window added for the dispatched events is removed once the queue is
				// exhausted.
				UnityEngine.Object.DestroyImmediate(MainPanel.GetComponent<UILayeredWindow>());
			}

			// Ends the result group and waits until the ResultSceneWorker disappears before doing
			// anything else.
			PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.GroupEnd));
			while (SceneManager.FindWorker<ResultSceneWorker>() != null)
			{
				yield return null;
			}

			//最新の今日の試合リアクションが表示されたら試合結果リストを表示する
			if (type == Zentenix.Define.Event.SpecificOperation.UnseenResult
				&& ResultSceneWorker.CollectiveGameList.IsNullOrEmpty()
				&& !ResultSceneWorker.LatestGameList.IsNullOrEmpty())	 
			{
				// When type is UnseenResult, the collective list is empty and the latest list has
				// games, serif 1627 is spoken over a slide. The method then calls itself with the
				// same type, and it recurses again each time this condition still holds.
				this.currentEvent.serifs2 = 1627;
				if (!this.MainPanel.GetComponent<UILayeredWindow>())
				{
					this.MainPanel.gameObject.AddComponent<UILayeredWindow>();
					this.MainPanel.gameObject.GetComponent<UILayeredWindow>().Panel = MainPanel;
				}

				yield return StartCoroutine(CoSpeakSlide());
				yield return StartCoroutine(CoSceneUnseenGameList(type));
			}
		}
		
		//未見試合結果イベント(リーグ戦)
		private IEnumerator CoSceneUnseenGameSummary()
		{
			// In skip mode, the results request is still sent and awaited with an empty callback,
			// and nothing is shown.
			if(SkipMode)
			{
				Zentenix.ProtocolService.GetResultsList requestSkip = RequestGetResultsList(true, 
				response =>
				{
				});
                yield return WaitTask(requestSkip);
				yield break;
			}

			// The receiver is given scene 7 here; the rest of it is filled from the response in
			// the callback below.
			EventPanelResult.ListReceiver listReceiver = new EventPanelResult.ListReceiver();
			listReceiver.scene = 7;
        	
            // The panel must exist before the request is sent, because the response callback
            // passes the receiver to eventPanel.Action.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantUnSeenResult, panel =>
            {
                eventPanel = panel;
            }));
       
			Zentenix.ProtocolService.GetResultsList requestResults = RequestGetResultsList(true, response =>
			{
				listReceiver.region = response.region;
				listReceiver.win = response.win;
				listReceiver.lose = response.lose;
				listReceiver.draw = response.draw;
				listReceiver.point = response.point;
				eventPanel.Action(listReceiver);
			});
            yield return WaitTask(requestResults);
            
            eventPanel.Open();
            // An existing secretary panel is reused; one is created and opened only when none is
            // left from an earlier scene.
            if(secretaryPanel == null)
            {
	            yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
	            {
	                secretaryPanel = panel;
	            }));
	            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }
            
            // A zero serifs1 is replaced by 1603, and the new value is written back into
            // currentEvent.
            if(currentEvent.serifs1 == 0)
            {
                currentEvent.serifs1 = 1603;
            }
            
            var newSerifs = ConvertEventSerif(currentEvent.serifs1);
            if (newSerifs == null)
            {
		        // When the serif cannot be converted, only the secretary panel is closed, and the
		        // event panel stays open.
		        secretaryPanel.Close(true);
                yield break;
            }

            secretaryPanel.SetEventSerif(newSerifs);
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
           
	        secretaryPanel.Close(true);
            // 未見勝利のポイント反映
            eventPanel.Close();
            {
	            // The pointInfo comes from the awaited results response, so the top bar reflects
	            // the points from this request.
	            var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(requestResults.response.pointInfo));
	            yield return WaitTask(task);
            }
        }
        
        private IEnumerator CoSceneAbroadExtend()
        {
            var service = RequestGetAddAbroadPlayerInfo();
            yield return WaitTask(service);
            // A failed request ends the scene before the SkipMode check, and it is not retried.
            if (!service.isSuccess)
            {
                yield break;
            }

            if (SkipMode)
            {
                yield break;
            }

			// The serif is converted once and reused for every player; only the PLAYER_NAME
			// wildcard changes between iterations.
			var newSerifs = ConvertEventSerif(currentEvent.serifs1);
			if (newSerifs == null)
			{
				yield break;
			}

			yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel => { eventPanel = panel; }));

			eventPanel.Open();
			foreach (var player in service.response.players)
			{
                PlayerSpec playerSpec = player.GetPlayerSpec();
                // A player without a spec stops the loop, so any later players are not shown.
                if (playerSpec == null)
                {
                    break;
                }
                SetWildCard(TextWildCard.PLAYER_NAME, playerSpec.FullName);
	            // The secretary panel is created lazily on the first iteration and reused for the
	            // following players.
	            if(secretaryPanel == null)
	            {
		            yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
		            {
		                secretaryPanel = panel;
		            }));
		            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
	            }

				secretaryPanel.SetEventSerif(newSerifs);
				yield return StartCoroutine(CoWaitForSecretaryPanel());

			}
	        if (secretaryPanel != null)
	        {
	            secretaryPanel.Close(true);
	        }
			eventPanel.Close();
			
			yield break;
		}

        private IEnumerator CoSceneAbroadReturn()
        {
            // 帰国選手情報
            bool isFinish = false;
            // The list is reset before the request, so it is never left holding players from an
            // earlier call when the callback runs.
            playerInfoList = new List<Zentenix.ProtocolService.Param.ArrivalPlayerInfo>();

            var serif = new List<string>();
            RequestGetArrivalPlayerInfo((res, serifList) =>
            {
                isFinish = true;

                playerInfoList = res.players;
                serif          = serifList;
            });
            while (!isFinish) { yield return null; }
            
            if (SkipMode)
            {
                yield break;
            }
            
            if (playerInfoList == null || playerInfoList.Count == 0)
            {
                yield break;
            }
										
	        yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel =>
			{
				eventPanel = panel;
			}));
            
			eventPanel.Open();
            
            for (int i = 0; i < playerInfoList.Count; ++i)
            {
                // The secretary panel is closed and nulled for each player, so the null check that
                // follows always creates a fresh panel.
                if (secretaryPanel != null)
                {
                    secretaryPanel.Close(true);
                    secretaryPanel = null;
                }
                
	            if(secretaryPanel == null)
	            {
		            yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
		            {
		                secretaryPanel = panel;
		            }));
		            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
	            }
	            
                secretaryPanel.AddEventSerif(serif[i]);
                secretaryPanel.SetSerifFinishCallBack(null);
                yield return StartCoroutine(CoWaitForSecretaryPanel());
            }
	        secretaryPanel.Close(true);
            eventPanel.Close();
            
            
            // Waits one frame between closing the arrival panels and opening the study-end panel.
            yield return null;
            // 帰国
            bool isEventFinish = false;
            // The study-end panel receives the player list and a reference to this scene worker;
            // the scene ends only when its close callback sets isEventFinish.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.StudyAbroadEnd, panel =>
            {
                eventPanel = panel;
            }));
            eventPanel.Action(playerInfoList);
                
            var studyEndPanel = eventPanel.gameObject.GetComponent<EventPanelStudyEnd>();
            studyEndPanel.setEventPlayerScene(this);
                
            studyEndPanel.CloseCallBack(s =>
            {
                isEventFinish = true;
            });
            while (!isEventFinish) { yield return null; }
            yield break;
        }
        
        // リーグ戦開幕
        private IEnumerator CoSceneInterLeagueStart()
        {
            if (SkipMode) { yield break; }

            // The picture slide plays before the reward request is sent.
            yield return StartCoroutine(CoPictureSlide());
            
		    Zentenix.ProtocolService.GetPennantReward request = RequestGetPennantReward(res =>
		    {
		    }, 1);
		    yield return WaitTask(request);

            // リーグ戦演出
            SetWildCard(TextWildCard.RG2NAME, MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId));

            // The league name for the team's leagueNameId is set as the RG2NAME wildcard before
            // the introduction panel is created, so the panel and serifs can use it.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.IntroductionLeague, e =>
            {
                eventPanel = e;
            }));
			eventPanel.Action();
			
			if(secretaryPanel == null)
			{
	            yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
	            {
	                secretaryPanel = panel;
	            }));
	            secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);
            }

            if(currentEvent.serifs1 == 0)
            {
                currentEvent.serifs1 = 1628;
            }

			secretaryPanel.SetEventSerif(ConvertEventSerif(202));
            eventPanel.Open();
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            
            eventPanel.Close();
	        secretaryPanel.Close(true);
			
			
			// 贈呈した場合
			request.response.pennant = new List<Zentenix.ProtocolService.Param.RewardItemInfo>();
		    // The pennant list is replaced with an empty list before this check, so only the
		    // interleague rewards are presented, using serif 203, and only when that list is not
		    // empty.
		    if (!request.response.interleague.IsNullOrEmpty())
		    {
               yield return StartCoroutine(CoSceneIntroductionPennantReward(request.response, 203));
		    }
        }
        
        // リーグ戦結果(決着後)
        private IEnumerator CoSceneInterleagueResult()
        {
	        // The season result plays in a fixed order: the serifs1 dialogue, the pennant result
	        // for request type 2 with serifs2, the MVP when needed, the match result, the
	        // off-season reward, and then the trophy.
	        if (SkipMode) { yield break; }

			yield return StartCoroutine(CoCreateEventPanel(currentEvent.imageId, panel =>
			{
				eventPanel = panel;
			}));
	        eventPanel.Open();
            
	        yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
	        {
	            secretaryPanel = panel;
	        }));
	        secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs1));
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            
            eventPanel.Close();
	        secretaryPanel.Close(true);
            
            // ペナントレース結果
            EventPanelResult.PostReceiver pennantResult = new EventPanelResult.PostReceiver();
            // The panel is created before the team result request, because the callback passes
            // pennantResult to eventPanel.Action.
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.PennantResult, panel =>
            {
                eventPanel = panel;
            }));
            bool isFinish = false;
            RequestGetEventTeamResult(2, response =>
            {
                pennantResult.type = 2;
                pennantResult.scene = 10;
                pennantResult.region = response.region;
                pennantResult.response = response;
                eventPanel.Action(pennantResult);
                isFinish = true;
            });
            while (!isFinish) { yield return null; }
            
            eventPanel.Open();
			yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
			{
				secretaryPanel = panel;
			}));
			secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(currentEvent.serifs2));
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
             
            eventPanel.Close();
	        secretaryPanel.Close(true);

            // MVP演出
		    if (CurrentEventGroup.eventInfoList.Find(x => (int)Define.Event.SpecificOperation.INTERLEAGUE_MVP == x.specificOperation) == null)
            {
                // The MVP scene runs here only when the current event group has no INTERLEAGUE_MVP
                // event.
                yield return StartCoroutine(CoSceneInterleagueMVP());
            }

            // 結果
            yield return StartCoroutine(CoSceneInterleagueMatchResult());

            // オフシーズントロフィー授与
            yield return StartCoroutine(CoIncomingSeasonReward(Define.CommonDefine.RewardType.OffSeason, pennantResult.region.season));
			
            // The trophy scene runs only when the first entry in the result list has rank
            // LeagueRank.First; the region's leagueRank is cast to League for it.
            if (!pennantResult.response.resultList.IsNullOrEmpty() && pennantResult.response.resultList[0].rank == (int)Define.CommonDefine.LeagueRank.First)
            {
                yield return StartCoroutine(CoSceneTorophy(Define.CommonDefine.GameType.InterLeague, (Define.CommonDefine.League)pennantResult.region.leagueRank));
            }
        }
        
        //リーグ戦の結果
        IEnumerator CoSceneInterleagueMatchResult()
        {
            if (SkipMode) { yield break; }

            bool isFinish = false;

            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.InterLeagueResult, panel =>
            {
                eventPanel = panel;
            }));

            // res is replaced by the response in the callback before anything reads it, because
            // the loop below waits for isFinish.
            Zentenix.ProtocolService.GetLeagueMatchResult.Response res = new Zentenix.ProtocolService.GetLeagueMatchResult.Response();
            RequestGetLeagueMatchResult(response =>
            {
                res = response;
                eventPanel.Action(response);
                isFinish = true;
            });
            while (!isFinish) { yield return null; }
            
            // The MATCH_RESULT_BED_TEAM wildcard is set to the name of the first league in the
            // list whose name id differs from the team's.
            SetWildCard(TextWildCard.MATCH_RESULT_BED_TEAM, MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(res.leagueList.Find(x => x.leagueNameId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId).leagueNameId));

            eventPanel.Open();
            
            int serifId = 0;
            // Serif 1639 plays when the winning league id equals the team's league id; any other
            // value, including no winner, selects 1640.
            if (res.winLeagueId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueId)
            {
                serifId = 1639;
            }
            else
            {
                serifId = 1640;
            }
	        yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
			{
				secretaryPanel = panel;
			}));
	        secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            // Only the event panel is closed; the secretary panel stays open, and the dispatch
            // loop in CoSceneUnseenGameList closes it after the switch.
            eventPanel.Close();
			
			
            yield break;
        }
        
        // --------
        // ライバルリーグ結果
        // --------
        private IEnumerator CoSceneInterleagueResultHalf()
        {
            if (SkipMode) { yield break; }
            
            bool isFinish = false;
            
            //一日目はライバルリーグ演出やめ
            if(PennantDay != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
            {
                // Returns when PennantDay differs from the team's pennantDay; for example, the
                // UnseenResult_Daily path sets PennantDay to the day before, so this scene is
                // skipped there.
                yield break;
            }
            
            yield return StartCoroutine(CoCreateSpecificEventPanel(SpecificType.InterLeagueResult, panel =>
            {
                eventPanel = panel;
            }));

            Zentenix.ProtocolService.GetLeagueMatchStatus.Response res = new Zentenix.ProtocolService.GetLeagueMatchStatus.Response();
            RequestGetLeagueMatchStatus(response =>
            {
                res = response;
                eventPanel.Action(response);
                isFinish = true;
            });
            while (!isFinish) { yield return null; }

            eventPanel.Open();
            
            int serifId = 0;
            // Compares the wins of the team's league with the other league: more wins selects
            // 1637, fewer wins selects 1638, and a tie selects 302.
            if (res.leagueList.Find(x => x.leagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId).win >
                res.leagueList.Find(x => x.leagueNameId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId).win)
            {
                serifId = 1637;
            }
            else if (res.leagueList.Find(x => x.leagueNameId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId).win >
				res.leagueList.Find(x => x.leagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId).win)
            {
                serifId = 1638;
            }
            else
            {
                serifId = 302;
            }
	        yield return StartCoroutine(CoCreateSecretaryPanel(panel =>
			{
				secretaryPanel = panel;
			}));
	        secretaryPanel.OpenDelay(SecretaryOpenAnimeDelay);

            secretaryPanel.SetEventSerif(ConvertEventSerif(serifId));
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
            eventPanel.Close();
        }
    }
}
