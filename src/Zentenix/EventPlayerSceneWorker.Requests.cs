/*
 * Sends server requests for the event player scene and turns the replies into scene state,
 * secretary dialogue text and callbacks. Two request styles appear here. Methods that use
 * ProtocolManager.Request attach an onReceiveResponse handler that casts responseObject and, in
 * most cases, shows a server error dialog when status is nonzero. Methods that use
 * ProtocolManager.RequestUsual pass a completion delegate and read the response without checking
 * status themselves; most of them return the service object to the caller. Shared state written
 * here includes text wildcards (SetWildCard must run before the GetText that uses them), cached
 * quest lists, RisingCost, ApplicationModel point data and static fields on ResultSceneWorker.
 */
namespace Zentenix
{
	public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver< EventPlayerCue >
	{
		//! イベント確認リクエスト
		private void RequestEventConfirmed(System.Collections.Generic.List<long> eventIdList, 
		                                           System.Action< global::Zentenix.ProtocolService.EventConfirmed.Response > onAction = null)
		{
			// A null or empty id list returns at once, so no request is sent and onAction is never
			// called.
			if (eventIdList == null || eventIdList.Count <= 0)
			{
				return;
			}

			// Ids equal to 0 are skipped. For example, [0, 12, 0] yields one UserEventList with
			// eventId 12, and a list that holds only zeros ends empty and returns below without a
			// request.
			var EventList = new System.Collections.Generic.List<global::Zentenix.ProtocolService.Param.UserEventList>();
			foreach (var eventId in eventIdList)
			{
				if (eventId == 0)
				{
					continue;
				}

				var EventId = new global::Zentenix.ProtocolService.Param.UserEventList();
				EventId.eventId=eventId;
				EventList.Add(EventId);
			}

			if (EventList.Count <= 0)
			{
				return;
			}

			var service = new global::Zentenix.ProtocolService.EventConfirmed();
			// The request gets its own list instance, built from the filtered entries.
			service.request.userEvent = new System.Collections.Generic.List<global::Zentenix.ProtocolService.Param.UserEventList>(EventList);
			ProtocolManager.Request(service);

			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.EventConfirmed.Response;

				// Status 0 is treated as success, and only then is the optional onAction called.
				// Any other status shows the server error dialog and onAction is not called at
				// all.
				if (response.status == 0)
				{
					if (onAction != null)
					{
						onAction(response);
					}
				}
				else
				{
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowServerError(response.status);
				}
			};
		}

		//: 渡航成功ガチャ結果
		private void RequestGetArrivalPlayerInfo( System.Action< global::Zentenix.ProtocolService.GetArrivalPlayerInfo.Response, System.Collections.Generic.List<string> > onAction )
		{
			// This request sends no parameters, and the handler below does not check
			// response.status before building text and calling onAction.
			var service = new global::Zentenix.ProtocolService.GetArrivalPlayerInfo();
			ProtocolManager.Request(service);

			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.GetArrivalPlayerInfo.Response;

				// One entry per returning player, in the order of response.players (the caller reads
				// serif[i] for players[i]): the return result line, then the text for the skills from
				// GetSkillSpecs and for those from GetFilterdSkillSpecs of that player.
				var serifList = new System.Collections.Generic.List<string>();
				// This call must come before the loop, because it adds exactly one string per
				// player and the loop appends to serifList[i] by index. Reversing the order would
				// index into an empty list.
				_makeSerifList(serifList, response.players);
				for (int i = 0; i < response.players.Count; ++i)
				{
					var playerSpec1 = response.players[i];
					// Type holds the groupId of the last skill that added a line. A skill adds
					// text only when its groupId differs from that value, so runs of the same
					// group collapse into one line. For example, groupIds 5, 5, 7, 5 add three
					// lines (5, 7, 5). Because type starts at 0, a leading skill with groupId 0
					// adds nothing.
					long type = 0;
					foreach (var Skill in playerSpec1.GetSkillSpecs())
					{
						if (Skill == null)
						{
							continue;
						}

						if (type != Skill.groupId)
						{
							// The skill name wildcard is set right before GetText, the same
							// set-then-fetch order used for every text in this file.
							SetWildCard(TextWildCard.SkillInfoName, Skill.name);
							serifList[i] += GetText(TextId.ABROAD_SHAKERESULTSECRETARY_SERIF_PLUS_WC);
							type = Skill.groupId;
						}
					}
					// Type is reset so the filtered skills group on their own, rather than against
					// the last group of the first list.
					type = 0;
					foreach (var filterdSkill in playerSpec1.GetFilterdSkillSpecs())
					{
						if (filterdSkill == null)
						{
							continue;
						}

						if (type != filterdSkill.groupId)
						{
							SetWildCard(TextWildCard.SkillInfoName, filterdSkill.name);
							serifList[i] += GetText(TextId.ABROAD_SHAKERESULTSECRETARY_SERIF_MINUS_WC);
							type = filterdSkill.groupId;
						}
					}
				}

				// The returning players are registered before the callback, so the caller sees the
				// formation manager already updated.
				foreach (var accquire in response.players)
				{
					MonoBehaviourSingleton< ApplicationModel >.Instance.AbroadFormationManager.AcquireAbroadPlayer(accquire);
				}

				onAction( response, serifList );
			};
		}


		//: 渡航ガチャ結果リスト作成
		private void _makeSerifList( System.Collections.Generic.List<string> serifList, System.Collections.Generic.List<global::Zentenix.ProtocolService.Param.ArrivalPlayerInfo> players )
		{
			// Adds one string per player, in list order. An empty players list adds nothing.
			foreach( var player in players ){
				// The league name comes from the place spec looked up by placeId. The player's
				// full name comes from a spec built from beforePlayerInfo.
				var spec = MonoBehaviourSingleton< ApplicationModel >.Instance.GetAbroadPlaceSpec(player.placeId);
				var modify = PlayerInfoExtends.GetPlayerSpec(player.beforePlayerInfo);
	
	
				// Both wildcards are overwritten for each player before any GetText call, so no
				// values from the previous iteration leak in.
				string serif = string.Empty;
				SetWildCard(TextWildCard.PLAYER_NAME, modify.FullName);
				SetWildCard(TextWildCard.LEAGU_NAME, spec.LeagueName);
	
				// A successType of 1, 2, 3 or 4 picks the SMALL, MIDDLE, BIG or EXP text. Any
				// other value, such as 0 or 5, falls back to the SMALL text, the same as 1.
				if (player.successType == 1){
					serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_SMALL_WC);
				}else if(player.successType == 2){
					serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_MIDDLE_WC);
				}else if(player.successType == 3){
					serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_BIG_WC);
				}else if(player.successType == 4){
					serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_EXP_WC);
				}else{
					serif += GetText(TextId.ABROAD_ENDSECRETARY_SERIF_SUCCESS_SMALL_WC);
				}
				serifList.Add(serif);
			}
		}


		//: リザルト報告 渡航帰還
		private global::Zentenix.ProtocolService.GetAddAbroadPlayerInfo RequestGetAddAbroadPlayerInfo( System.Action<global::Zentenix.ProtocolService.GetAddAbroadPlayerInfo.Response> onAction = null )
		{
			// Has no status check and no error dialog, and onAction is optional. The service is
			// returned so the caller can keep a handle on the pending request.
			var service = new global::Zentenix.ProtocolService.GetAddAbroadPlayerInfo();
			ProtocolManager.Request(service);

			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.GetAddAbroadPlayerInfo.Response;

				if (onAction != null)
				{
					onAction(response);
				}
			};
			return service;
		}


		#region イベント結果

		public void RequestGetEventMVPPlayer(int type, System.Action<global::Zentenix.ProtocolService.GetEventMvpPlayer.Response> onAction)
		{
			var service = new global::Zentenix.ProtocolService.GetEventMvpPlayer();
			service.request.type = type;

			// Only type 1 also sends a week, taken from this worker's PennantDay. Other types send
			// type alone.
			if (type == 1)
			{
				service.request.week = this.PennantDay;
			}

			ProtocolManager.Request(service);

			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.GetEventMvpPlayer.Response;

				// The lists below pair each collected original player id with its team id by
				// index.
				if (response.status == 0)
				{
					var originalId = new System.Collections.Generic.List<long>();
					var teamIdList = new System.Collections.Generic.List<long>();

					//: データ無しなら
					if (response.fielder.cardInfo.IsNullOrEmpty() && response.pitcher.cardInfo.IsNullOrEmpty())
					{
						if (onAction != null)
						{
							onAction.Call(response);
						}
						return;
					}

					// Only positive ids are collected, and the team id is added in the same step
					// so both lists stay aligned. For example, a fielder id of 0 and a pitcher id
					// of 42 give originalId [42] and teamIdList [pitcher.teamId].
					if (response.fielder.originalPlayerId > 0)
					{
						originalId.Add(response.fielder.originalPlayerId);
						teamIdList.Add(response.fielder.teamId);
					}
					if (response.pitcher.originalPlayerId > 0)
					{
						originalId.Add(response.pitcher.originalPlayerId);
						teamIdList.Add(response.pitcher.teamId);
					}

					if (!originalId.IsNullOrEmpty())
					{
						// Here onAction is called with the MVP response only after
						// GetOriginalPlayerInfo completes. The return stops the fallback call at
						// the end of the handler from firing a second time.
						ProtocolCommon.GetOriginalPlayerInfo(originalId, teamIdList, response2 =>{
							onAction.Call(response);
						});
						return;
					}
				}
				else
				{
					// After this error dialog, control falls through, so onAction is still called
					// on the error path.
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowServerError(response.status);
				}

				// Reached on a nonzero status, and on success when neither MVP has a positive
				// original id.
				onAction.Call(response);
			};
		}

		public void RequestGetEventTeamResult(int type, System.Action<global::Zentenix.ProtocolService.GetEventTeamResult.Response> onAction)
		{
			var service = new global::Zentenix.ProtocolService.GetEventTeamResult();
			service.request.type = type;
			ProtocolManager.Request(service);
			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.GetEventTeamResult.Response;

				if (response.status == 0)
				{
					// Sums win and lose over every entry in resultList. An empty list leaves both
					// at 0.
					int win = 0;
					int lose = 0;
					foreach (var l in response.resultList)
					{
						win += l.win;
						lose += l.lose;
					}

					// The win rate comment is set only when at least one win or loss was counted.
					// For 0-0, WIN_RATE_COMMENT keeps whatever value it already had.
					if (win + lose > 0)
					{
						// The rate is multiplied by 100 before ranking. The rank then keys
						// WinRateSecretaryDictionary to choose which text id fills the comment
						// wildcard.
						var rateCommentValue = winRateRanker.Rank( ( GameScoreUtility.GetWinRate( win, lose ) *100) );

						SetWildCard( TextWildCard.WIN_RATE_COMMENT, GetText( WinRateSecretaryDictionary[rateCommentValue] ) );
					}

					// Unlike RequestGetEventMVPPlayer, onAction runs only on success. An error
					// shows the dialog and never calls back.
					if (onAction != null)
					{
						onAction(response);
					}
				}
				else
				{
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowServerError(response.status);
				}
			};
		}

		//: 成績取得
		private global::Zentenix.ProtocolService.GetResultsList RequestGetResultsList( bool confirmed, System.Action<global::Zentenix.ProtocolService.GetResultsList.Response> onAction )
		{
			var service = new global::Zentenix.ProtocolService.GetResultsList();
			// The server receives the flag as an integer: 1 for true, 0 for false.
			service.request.confirmed = (confirmed == true) ? 1 : 0;
			ProtocolManager.Request(service);

			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.GetResultsList.Response;
				
				if (response.status == 0){

					// These wildcards are filled only on success, for later GetText calls that
					// show the record.
					SetWildCard( TextWildCard.WIN_NUM, response.win.ToString() );
					SetWildCard( TextWildCard.LOSE_NUM, response.lose.ToString() );
					SetWildCard( TextWildCard.DRAW_NUM, response.draw.ToString() );
					SetWildCard( TextWildCard.POINT_NUM, response.point.ToString() );

					// The game count is the sum of the three results. For example, 5 wins, 3
					// losses and 1 draw set GAME_NUM to "9".
					var wkChange = response.win + response.lose + response.draw;
					SetWildCard( TextWildCard.GAME_NUM, wkChange.ToString() );
				}else{
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowServerError(response.status);
				}

				// Called on both success and error, after the wildcards or the error dialog.
				if (onAction != null)
				{
					onAction(response);
				}
			};

			return service;
		}

		#endregion

		#region スキル選択

		private void RequestSelectEventChoice(int id, int choice, System.Action<global::Zentenix.ProtocolService.SelectEventChoice.Response> onAction)
		{
			var service = new global::Zentenix.ProtocolService.SelectEventChoice();
			service.request.id = id;
			service.request.choice = choice;

			ProtocolManager.Request(service);

			service.onReceiveResponse += delegate(global::Zentenix.ProtocolService.ProtocolServiceBase s)
			{
				var response = s.responseObject as global::Zentenix.ProtocolService.SelectEventChoice.Response;

				// Success needs no local work. On either outcome onAction receives the response
				// once.
				if (response.status == 0)
				{
				}
				else
				{
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowServerError(response.status);
				}

				onAction.Call(response);
			};
		}

		#endregion

		//====ここから====クエストの進捗.

		/// <summary>
		/// クエスト報酬受け取り処理
		/// </summary>
		private global::Zentenix.ProtocolService.GetQuestBulkPresent RequestGetQuestBulkPresent( global::Zentenix.Event.QuestEventType type)
		{
			var service = new global::Zentenix.ProtocolService.GetQuestBulkPresent();
			// The quest event type is sent as its integer enum value.
			service.request.type = (int)type;

			// The completion delegate is empty. A caller that needs the result must read it from
			// the returned service.
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetQuestBulkPresent>(service, s => {
			});
			return service;
		}

		private global::Zentenix.ProtocolService.GetQuestPresent RequestGetQuestPresent(global::Zentenix.Event.QuestEventType type, long questId, int questLv, int clearType = 0, System.Action<global::Zentenix.ProtocolService.Param.QuestInfo> onAction = null)
		{
			var service = new global::Zentenix.ProtocolService.GetQuestPresent();
			service.request.type = (int)type;
			service.request.id = questId;
			service.request.level = questLv;
			service.request.clearType = clearType;

			// The completion delegate is empty, so the outcome is available only through the
			// returned service.
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetQuestPresent>(service, s => {
			});
			return service;
		}

		private global::Zentenix.ProtocolService.GetQuestAllClearInfo RequestGetQuestAllClearInfo(global::Zentenix.Event.QuestEventType type, System.Action<System.Collections.Generic.List<global::Zentenix.ProtocolService.Param.QuestPresentInfo>> onAction)
		{
			var questService = new global::Zentenix.ProtocolService.GetQuestAllClearInfo();
			questService.request.type = (int)type;
			// The callback hands presentInfo from the service's response straight to onAction.
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetQuestAllClearInfo>(questService, s => {
				onAction( questService.response.presentInfo );
			});
			return questService;
		}
			
		//====ここまで====

		//====ここから====クエスト一覧.
		/// <summary>
		/// クエスト一覧を取得する.
		/// </summary>
		private void RequestGetQuestInfo(global::Zentenix.Event.QuestEventType type, System.Action<System.Collections.Generic.List<global::Zentenix.ProtocolService.Param.QuestInfo>> onAction, int pennantType = 0)
		{
			// Only RookieQuest, PennantQuest and AchievementsQuest are handled. Any other type
			// matches no case, so nothing is sent and onAction is never called.
			switch (type)
			{
			case global::Zentenix.Event.QuestEventType.RookieQuest:
				{
					// A list stored by an earlier request is passed to onAction synchronously,
					// without contacting the server.
					if (this.rookieQuestInfos != null)
					{
						onAction(this.rookieQuestInfos);
					}
					else
					{
						//: 新監督チャレンジクエスト受け取り
						var service = new global::Zentenix.ProtocolService.GetRookieQuest();
						// Rookie quests are always requested with type 1, whatever the caller
						// passes.
						service.request.type = 1;
						ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetRookieQuest>(service, delegate(global::Zentenix.ProtocolService.GetRookieQuest s)
						{
							// The reply is cached before the callback, so later calls for rookie
							// quests take the cached path above.
							this.rookieQuestInfos = service.response.rookieQuestInfo;
							onAction(service.response.rookieQuestInfo);
						});
					}
				}
				break;
			// Pennant quests are never cached. Each call sends a request with the caller's
			// pennantType, which defaults to 0.
			case global::Zentenix.Event.QuestEventType.PennantQuest:
				{
					//: スカウトクエスト受け取り
					var service = new global::Zentenix.ProtocolService.GetPennantQuest();
					service.request.type = pennantType;
					ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetPennantQuest>(service, delegate(global::Zentenix.ProtocolService.GetPennantQuest s)
					{
						onAction(service.response.pennantQuestInfo);
					});
				}
				break;
			case global::Zentenix.Event.QuestEventType.AchievementsQuest:
				{
					// As with rookie quests, a stored list short-circuits the request.
					if (this.achievementsQuestInfos != null)
					{
						onAction(this.achievementsQuestInfos);
					}
					else
					{
						//: 監督業績クエスト受け取り
						var service = new global::Zentenix.ProtocolService.GetAchievementsQuest();
						// Achievement quests are also always requested with type 1.
						service.request.type = 1;
						ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetAchievementsQuest>(service, delegate(global::Zentenix.ProtocolService.GetAchievementsQuest s)
						{
							this.achievementsQuestInfos = service.response.achievementsQuestInfo;
							onAction(this.achievementsQuestInfos);
						});
					}
				}
				break;
			}
		}
		//====ここまで====クエスト一覧.

		//: シーズン集計を取得
		private global::Zentenix.ProtocolService.GetSeasonSumResult RequestGetSeasonSummryInfo( int type, System.Action<global::Zentenix.ProtocolService.GetSeasonSumResult.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetSeasonSumResult();
			service.request.type = type;
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetSeasonSumResult>(service, delegate(global::Zentenix.ProtocolService.GetSeasonSumResult s)
			{
				// The callback passes service.response to onAction.
				onAction( service.response );
			});
			return service;
		}

		//: アイテム取得情報を取得
		private global::Zentenix.ProtocolService.GetItemAcquisitionInfo RequestGetItemAcquisitionInfo( System.Action<global::Zentenix.ProtocolService.GetItemAcquisitionInfo.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetItemAcquisitionInfo();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetItemAcquisitionInfo>(service, delegate(global::Zentenix.ProtocolService.GetItemAcquisitionInfo s)
			{
				onAction( service.response );
			});
			return service;
		}

		//: 今週のあらすじ取得
		/// <summary>
		/// 今週のあらすじを取得する
		/// </summary>
		private global::Zentenix.ProtocolService.GetThisWeekSynopsis RequestGetThisWeekSynopsis( System.Action<global::Zentenix.ProtocolService.GetThisWeekSynopsis.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetThisWeekSynopsis();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetThisWeekSynopsis>(service, delegate(global::Zentenix.ProtocolService.GetThisWeekSynopsis s){
				if (onAction != null)
				{
					onAction(service.response);
				}
			});
			return service;
		}

		//: 復帰おすすめ
		private global::Zentenix.ProtocolService.GetComeBackCommendationResult RequestComBackResult( System.Action<global::Zentenix.ProtocolService.GetComeBackCommendationResult.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetComeBackCommendationResult();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetComeBackCommendationResult>(service, delegate(global::Zentenix.ProtocolService.GetComeBackCommendationResult s){
				if (onAction != null)
				{
					onAction(service.response);
				}
			});
			return service;
		}

		//: ポイント取得
		private global::Zentenix.ProtocolService.GetPointInfo RequestPointInfo( System.Action<global::Zentenix.ProtocolService.GetPointInfo.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetPointInfo();

			//: ホームタウンアニメーション用
			int mp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;

			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetPointInfo>(service, delegate(global::Zentenix.ProtocolService.GetPointInfo s){
				var response = service.response;
					// The cue carries the old mp captured above and the new mp from the reply.
					HomeTownUITopBarPanel.SendUpdatePoint send = new HomeTownUITopBarPanel.SendUpdatePoint(TopBarSceneWorker.PointType.MP, mp, response.pointInfo.mp);
					PostCue( new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint).With(send) );
				
				// The stored pointInfo is replaced only after the cue has been built from the old
				// value.
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;

				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}
		//: 今日の戦況取得
		private global::Zentenix.ProtocolService.GetDailySummaryResult RequestDailySummary( int type, int day, int summaryType, System.Action<global::Zentenix.ProtocolService.GetDailySummaryResult.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetDailySummaryResult();
			service.request.type = type;
			service.request.day = day;
			service.request.summaryType = summaryType;
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetDailySummaryResult>(service, delegate(global::Zentenix.ProtocolService.GetDailySummaryResult s){
				var response = service.response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}

		/// <summary>
		/// 未確認リザルト情報を受確認する.
		/// </summary>
		private global::Zentenix.ProtocolService.GetUnknownGames RequestGetUnknownGames( System.Action<global::Zentenix.ProtocolService.GetUnknownGames.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetUnknownGames();
			// UnknownGameResponse is reset to an empty response before sending, so anything that
			// reads it before the reply sees an empty object rather than a previous result.
			ResultSceneWorker.UnknownGameResponse = new global::Zentenix.ProtocolService.GetUnknownGames.Response();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetUnknownGames>(service, delegate(global::Zentenix.ProtocolService.GetUnknownGames s){
				var response = service.response;
				// A new list is built from gameResults for ResultSceneWorker.CollectiveGameList.
				ResultSceneWorker.CollectiveGameList = new System.Collections.Generic.List<global::Zentenix.ProtocolService.Param.GameResult>( response.gameResults );
				ResultSceneWorker.UnknownGameResponse = response;


				// CreateLatestGameList runs only when at least one result's day equals the current
				// pennantDay. For example, pennantDay 3 with result days [2, 3] runs it, and days
				// [1, 2] do not.
				if( response.gameResults.FindAll((global::Zentenix.ProtocolService.Param.GameResult x) => (x.day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)) != null ){
					if( response.gameResults.FindAll((global::Zentenix.ProtocolService.Param.GameResult x) => (x.day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)).Count > 0 ){
						ResultSceneWorker.CreateLatestGameList();
					}
				}

				// The static fields above are updated before onAction runs.
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}

		//: 復帰おすすめ判定
		private global::Zentenix.ProtocolService.GetComeBackCommendationResult RequestGetComeBackCommenditionResult( System.Action<global::Zentenix.ProtocolService.GetComeBackCommendationResult.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetComeBackCommendationResult();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetComeBackCommendationResult>(service, delegate(global::Zentenix.ProtocolService.GetComeBackCommendationResult s){
				// Requests the same service type as RequestComBackResult, but this version reads
				// the reply through responseObject instead of response.
				var response = service.responseObject as global::Zentenix.ProtocolService.GetComeBackCommendationResult.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}


		//----ここから----完了時クエスト報酬
		private global::Zentenix.ProtocolService.GetPennantReward RequestGetPennantReward(System.Action<global::Zentenix.ProtocolService.GetPennantReward.Response> onAction = null, int type = 0)
		{
			var service = new global::Zentenix.ProtocolService.GetPennantReward();
			// The league rank is read from teamInfo when the request is built, not when the reply
			// arrives.
			service.request.leagueRank = MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.leagueRankType;
			service.request.type = type;
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetPennantReward>(service, delegate(global::Zentenix.ProtocolService.GetPennantReward s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetPennantReward.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}
		//----ここまで----完了時クエスト報酬


		//---ここから---リーグ優勝ミッション
		private global::Zentenix.ProtocolService.GetLeagueMatchStatus RequestGetLeagueMatchStatus( System.Action<global::Zentenix.ProtocolService.GetLeagueMatchStatus.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetLeagueMatchStatus();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetLeagueMatchStatus>(service, delegate(global::Zentenix.ProtocolService.GetLeagueMatchStatus s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetLeagueMatchStatus.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}

		private global::Zentenix.ProtocolService.GetLeagueMatchResult RequestGetLeagueMatchResult( System.Action<global::Zentenix.ProtocolService.GetLeagueMatchResult.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetLeagueMatchResult();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetLeagueMatchResult>(service, delegate(global::Zentenix.ProtocolService.GetLeagueMatchResult s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetLeagueMatchResult.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}
		//---ここまで---リーグ優勝ミッション


		//--------コンティニュー処理-----------
		private global::Zentenix.ProtocolService.GetRisingCost RequestGetRisingCost( System.Action<global::Zentenix.ProtocolService.GetRisingCost.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetRisingCost();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetRisingCost>(service, delegate(global::Zentenix.ProtocolService.GetRisingCost s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetRisingCost.Response;
				// RisingCost is stored on this worker before onAction runs, so the callback can
				// already read the new cost.
				RisingCost = response.cost;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}
		//--------コンティニュー処理-----------

		//---ここから---タイトル進出結果
		private global::Zentenix.ProtocolService.GetTitleAnnounced RequestGetTitleAnnounced(System.Action<global::Zentenix.ProtocolService.GetTitleAnnounced.Response> onAction = null)
		{
			var service = new global::Zentenix.ProtocolService.GetTitleAnnounced();

			//: ペナント最終日なら
			if (MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantDay == 7)
			{
				service.request.season = MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantCnt;
			}
			else
			{
				service.request.season = MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantCnt - 1;
			}

			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetTitleAnnounced>(service, delegate(global::Zentenix.ProtocolService.GetTitleAnnounced s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetTitleAnnounced.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}

		private global::Zentenix.ProtocolService.GetClimaxTeams RequestGetClimaxTeams(int type ,System.Action<global::Zentenix.ProtocolService.GetClimaxTeams.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetClimaxTeams();
			// Climax teams always use the current pennantCnt, with no day-7 adjustment.
			service.request.season = MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantCnt;
			service.request.type = type;
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetClimaxTeams>(service, delegate(global::Zentenix.ProtocolService.GetClimaxTeams s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetClimaxTeams.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}

		private global::Zentenix.ProtocolService.GetChampionResult RequestGetChampionResult(System.Action<global::Zentenix.ProtocolService.GetChampionResult.Response> onAction = null)
		{
			var service = new global::Zentenix.ProtocolService.GetChampionResult();

			//: ペナント最終日なら
			if (MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantDay == 7)
			{
				service.request.season = MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantCnt;
			}
			else
			{
				service.request.season = MonoBehaviourSingleton< ApplicationModel >.Instance.teamInfo.pennantCnt - 1;
			}

			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetChampionResult>(service, delegate(global::Zentenix.ProtocolService.GetChampionResult s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetChampionResult.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}
		//---ここまで---タイトル進出結果




		//--------おかえり報酬受け取り-----------
		private global::Zentenix.ProtocolService.GetComeBackCommendationSumResult RequestGetComeBackCommendationSumResult(System.Action<global::Zentenix.ProtocolService.GetComeBackCommendationSumResult.Response> onAction = null)
		{
			var service = new global::Zentenix.ProtocolService.GetComeBackCommendationSumResult();
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetComeBackCommendationSumResult>(service, delegate(global::Zentenix.ProtocolService.GetComeBackCommendationSumResult s){
				var response = service.responseObject as global::Zentenix.ProtocolService.GetComeBackCommendationSumResult.Response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}


		//: 七光 追加報酬
		private global::Zentenix.ProtocolService.GetFriendReward RequestGetFriendReward(int season, System.Action<global::Zentenix.ProtocolService.GetFriendReward.Response> onAction = null )
		{
			var service = new global::Zentenix.ProtocolService.GetFriendReward();
			// The season comes from the caller rather than from teamInfo.
			service.request.season = season;
			ProtocolManager.RequestUsual<global::Zentenix.ProtocolService.GetFriendReward>(service, s => {
				var response = service.responseObject as global::Zentenix.ProtocolService.GetFriendReward.Response;
				if( onAction != null ){
					onAction( response );
				}
			});
			return service;
		}
	}
}
