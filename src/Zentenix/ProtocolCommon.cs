/*
 * Wraps server requests for player lists, team line-ups, original-player data and a few account
 * and screen calls. Each wrapper builds a service object, sends it through ProtocolManager and
 * routes the response by its status. Most list handlers share one shape. Player-lookup statuses
 * raise a critical dialog when no team-organization scene worker exists. Accepted statuses adjust
 * the returned players and gather original-player ids, and other statuses show a server error and
 * still invoke the callback. When original ids are found, the service is marked held and
 * GetOriginalPlayerInfo fetches their data and stores it in ApplicationModel; only then does the
 * caller's callback get the first response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// サーバ通信に汎用的な処理
	/// 共通処理
	/// </summary>
	public static class ProtocolCommon
	{
		/// <summary>
		/// Status values shared by every response.
		/// </summary>
		public enum CommonStatus
		{
			/// <summary>
			/// Ok carries the numeric value of ProtocolStatusCode.OK, so after a cast it can be
			/// compared with the integer status fields of responses.
			/// </summary>
			Ok = (int)ProtocolStatusCode.OK,
		}

		#region メニュー一覧


		/// <summary>
		/// 現在のメンバー登録された野手一覧を取得する
		/// </summary>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetFieldPlayersList GetFieldPlayerList( Action<GetFieldPlayersList.Response> onAction = null)
		{
			// The request carries no parameters. The handler attached below chooses between a
			// critical dialog, accepted processing and a server-error display.
			GetFieldPlayersList service = new GetFieldPlayersList();
			ProtocolManager.Request( service );
			// The lambda captures service and onAction, so the nested original-player request can
			// clear the hold flag and hand this same response to the caller.
			service.onReceiveResponse += ( s ) =>
			{
				GetFieldPlayersList.Response response = s.responseObject as GetFieldPlayersList.Response;
				// This runs before IsStatusOkInTeamOrganization because statuses 301 to 303
				// satisfy both checks. Outside the team-organization scene they end here in a
				// critical dialog, and onAction is not invoked on this path.
				if (IsErrorProcessOutsideTeamOrganization( response.status ))
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					// Each returned player is adjusted in place before any further use, so the
					// debug log and the callback both see the adjusted objects.
					foreach( PlayerInfo playerInfo in response.fieldPlayers )
					{
						playerInfo.AdjustPlayerInfo();
					}

					List<long> originalPlayerIds = ProtocolCommon.CollectOriginalPlayerId( response.fieldPlayers );
					// An empty list means every entry was an empty slot or a non-original player,
					// so nothing needs fetching and the callback runs at once.
					if( originalPlayerIds.IsNullOrEmpty() )
					{
						TeamOrganizationInfo.DebugLogPlayersList(response.fieldPlayers);
						onAction.Call( response );
					}
					else
					{
						// The service stays held from here until the original-player response is
						// handled. The nested callback clears the hold just before onAction runs.
						service.isHold = true;
						// The follow-up uses the overload that pairs every id with the user's team
						// id. response2 is ignored and the outer response is what the caller
						// receives.
						ProtocolCommon.GetOriginalPlayerInfo( originalPlayerIds, ( GetOriginalPlayerInfo.Response response2 ) =>
						{
							service.isHold = false;
							TeamOrganizationInfo.DebugLogPlayersList(response.fieldPlayers);
							onAction.Call( response );
						} );
					}
				}
				else
				{
					// Other statuses show the generic server error but still invoke the callback,
					// so callers must check response.status themselves.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					TeamOrganizationInfo.DebugLogPlayersList(response.fieldPlayers);
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// 現在のメンバー登録された投手一覧を取得する
		/// </summary>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetPitchersList GetPitchersList( Action<GetPitchersList.Response> onAction = null)
		{
			// Same flow as GetFieldPlayerList, applied to the pitchers list of the response
			// instead of the field players.
			GetPitchersList service = new GetPitchersList();
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetPitchersList.Response response = s.responseObject as GetPitchersList.Response;
				// As with field players, statuses 301 to 303 outside the team-organization scene
				// end in a critical dialog without calling onAction.
				if (IsErrorProcessOutsideTeamOrganization( response.status ))
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					foreach( PlayerInfo playerInfo in response.pitchers )
					{
						playerInfo.AdjustPlayerInfo();
					}

					List<long> originalPlayerIds = ProtocolCommon.CollectOriginalPlayerId( response.pitchers );
					if( originalPlayerIds.IsNullOrEmpty() )
					{
						TeamOrganizationInfo.DebugLogPlayersList(response.pitchers);
						onAction.Call( response );
					}
					else
					{
						// Held until the original data for the pitchers has been requested and
						// handled.
						service.isHold = true;
						ProtocolCommon.GetOriginalPlayerInfo( originalPlayerIds, ( GetOriginalPlayerInfo.Response response2 ) =>
						{
							service.isHold = false;
							TeamOrganizationInfo.DebugLogPlayersList(response.pitchers);
							onAction.Call( response );
						} );
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					TeamOrganizationInfo.DebugLogPlayersList(response.pitchers);
					onAction.Call( response );
				}
			};
			return service;
		}

		#endregion

		/// <summary>
		/// Fills in the team id from ApplicationModel.teamInfo and uses tournament id 0. The
		/// player-list overloads take userInfo.teamId instead.
		/// </summary>
		public static GetFirstTeamList GetFirstTeamList( int currentTeam, bool saveExecTime, Action<GetFirstTeamList.Response> onAction = null )
		{
			var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			return GetFirstTeamList( currentTeam, saveExecTime, model.teamInfo.teamId, 0, onAction );
		}

		/// <summary>
		/// 野手と投手のメンバー登録一覧を取得する
		/// </summary>
		/// <param name="currentTeam"></param>
		/// <param name="saveExecTime"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetFirstTeamList GetFirstTeamList( int currentTeam, bool saveExecTime, long teamID, int tournamentId, Action<GetFirstTeamList.Response> onAction = null)
		{
			GetFirstTeamList service = new GetFirstTeamList();
			// gameType takes currentTeam, and the response handler also uses currentTeam as the
			// index into each player's position list.
			service.request.gameType = currentTeam;
			// Booleans are sent to the server as 1 or 0.
			service.request.saveExecTimeFlag = saveExecTime ? 1 : 0;
			service.request.teamID = teamID;
			service.request.tournamentId = tournamentId;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetFirstTeamList.Response response = s.responseObject as GetFirstTeamList.Response;
				if( IsErrorProcessOutsideTeamOrganization( response.status ) )
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					// All four player lists, plus the single setupper and prevention players, are
					// adjusted before the position check and the id collection.
					foreach( PlayerInfo playerInfo in response.fieldPlayers )
					{
						playerInfo.AdjustPlayerInfo();
					}
					foreach( PlayerInfo playerInfo in response.benchPlayers )
					{
						playerInfo.AdjustPlayerInfo();
					}
					foreach( PlayerInfo playerInfo in response.pitchers )
					{
						playerInfo.AdjustPlayerInfo();
					}
					foreach( PlayerInfo playerInfo in response.middleRelievers )
					{
						playerInfo.AdjustPlayerInfo();
					}
					response.setupper.AdjustPlayerInfo();
					response.prevention.AdjustPlayerInfo();

					// サーバからの打順情報が不正発生したため、クライアント側で打順情報を自動補正する
					HashSet<int> positionHashSet = new HashSet<int>();
					bool positionIsDuplicate = false;
					// Each non-empty field player contributes position[currentTeam] to the set,
					// and a failed Add marks a duplicate. For example, positions 3, 5, 3 at that
					// index make the third Add return false.
					foreach (PlayerInfo playerInfo in response.fieldPlayers)
					{
						// Null entries and empty slots (playerId 0) are left out of the duplicate
						// check.
						if ((playerInfo == null) || (playerInfo.playerId == 0))
						{
							continue;
						}
						
						// If currentTeam is not a valid index into this player's position list,
						// the scan stops, so players after this one are not checked.
						if (currentTeam >= playerInfo.position.Count)
						{
							break;
						}
						bool ret = positionHashSet.Add(playerInfo.position[currentTeam]);
						if (!ret)
						{
							positionIsDuplicate = true;
						}
					}
					if (positionIsDuplicate)
					{
						// On any duplicate, every field player, empty slots included, is rewritten
						// by list index from this table. Index 0 gets 2, index 1 gets 3, index 4
						// gets 1, and so on through the table.
						int[] autoPositions = { 2, 3, 4, 5, 1, 6, 8, 7, 9 };
						for (int i = 0; i < response.fieldPlayers.Count; ++i)
						{
							response.fieldPlayers[i].position[currentTeam] = autoPositions[i];
						}
					}

					// Ids from the four lists are concatenated in order and repeats are kept. The
					// two single players are added only when IsOriginal holds; they get no
					// playerId 0 check, whereas the list collector skips zero ids.
					List<long> originalPlayerIds = new List<long>();
					originalPlayerIds.AddRange( ProtocolCommon.CollectOriginalPlayerId( response.fieldPlayers ) );
					originalPlayerIds.AddRange( ProtocolCommon.CollectOriginalPlayerId( response.benchPlayers ) );
					originalPlayerIds.AddRange( ProtocolCommon.CollectOriginalPlayerId( response.pitchers ) );
					originalPlayerIds.AddRange( ProtocolCommon.CollectOriginalPlayerId( response.middleRelievers ) );
					if( response.setupper.IsOriginal() )
					{
						originalPlayerIds.Add( response.setupper.originalPlayerId );
					}
					if( response.prevention.IsOriginal() )
					{
						originalPlayerIds.Add( response.prevention.originalPlayerId );
					}

					if( originalPlayerIds.IsNullOrEmpty() )
					{
						onAction.Call( response );
					}
					else
					{
						// Held while the original data for every gathered id is requested; the
						// hold is cleared in the nested callback right before onAction.
						service.isHold = true;
						// The follow-up request uses the teamID passed to this method rather than
						// the user's team id.
						ProtocolCommon.GetOriginalPlayerInfo( originalPlayerIds, teamID, ( GetOriginalPlayerInfo.Response response2 ) =>
						{
							service.isHold = false;
							onAction.Call( response );
						} );
					}
				}
				else if( IsErrorInTournament( response.status ) )
				{
					// Tournament statuses show a status dialog. When its button is pressed, the
					// callback runs first and then any active TournamentSceneWorker terminates the
					// tournament.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( StatusCode )response.status, ( button ) =>
					{
						if (onAction != null)
						{
							onAction.Call( response );
						}

						TournamentSceneWorker worker = SceneManager.FindWorker<TournamentSceneWorker>();
						if (worker != null)
						{
							worker.TerminateTournament();
						}
					}, false );
				}
				else
				{
					// Any remaining status shows the server error and still calls back.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// プレイヤーのデータのリクエスト
		/// </summary>
		/// <param name="playerIds"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetPlayersList GetPlayersList(List<long> playerIds, Action<GetPlayersList.Response> onAction = null)
		{
			// Every requested player is paired with the user's team id taken from
			// ApplicationModel.userInfo.
			var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			var teamId = model.userInfo.teamId;
			return GetPlayersList( playerIds, teamId, onAction );
		}

		public static GetPlayersList GetPlayersList(List<long> playerIds, long teamId, Action<GetPlayersList.Response> onAction = null)
		{
			List<long> teamIds = new List<long>(), playerIdsList = playerIds;
			// Builds one team id per player, all equal to teamId. For ids [10, 11] and teamId 7
			// this gives [7, 7].
			teamIds = playerIdsList.Select((_player) => teamId).ToList();
			return GetPlayersList( playerIds, teamIds, true, onAction );
		}

		/// <summary>
		/// プレイヤーのデータのリクエスト
		/// </summary>
		/// <param name="playerIds"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetPlayersList GetPlayersList(List<long> playerIds, List<long> teamIds, bool ignoreCheckProcess, Action<GetPlayersList.Response> onAction = null)
		{
			GetPlayersList service = new GetPlayersList();
			// Returning null sends no request and never invokes onAction, so the caller receives
			// null instead of a service.
			if (playerIds.IsNullOrEmpty() || teamIds.IsNullOrEmpty())
			{
				return null;
			}
			// Either one team id or exactly one per player is required. A single team id with
			// several players is used for every player below.
			if ((teamIds.Count > 1) && (teamIds.Count != playerIds.Count))
			{
				// For example, playerIds [10, 11, 12] with teamIds [7, 8] return null here, while
				// [7] or [7, 8, 9] pass.
				return null;
			}
			// Each player id is paired with the team id at the same index, or with the single team
			// id, to build the request entries.
			service.request.getPlayers = playerIds.Select( ( player, i ) => new ComGetPlayerInfo { playerId = player, teamId = teamIds[(teamIds.Count > 1) ? i : 0] } ).ToList();
			// ignoreCheckProcess is sent as 1 or 0. Both shorter overloads pass true.
			service.request.ignoreCheckProcess = ignoreCheckProcess ? 1 : 0;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetPlayersList.Response response = s.responseObject as GetPlayersList.Response;
				if ( IsErrorProcessOutsideTeamOrganization( response.status ) )
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if (IsStatusOkInTeamOrganization(response.status))
				{
					foreach (PlayerInfo playerInfo in response.players)
					{
						playerInfo.AdjustPlayerInfo();
					}

					List<long> originalPlayerIds = new List<long>();
					List<long> originalTeamIds = new List<long>();
					// Pairs each original id with the entry of teamIds at the player's index in
					// response.players. The pairing therefore follows response order and needs a
					// team id at every player index.
					ProtocolCommon.CollectOriginalPlayerId(response.players, teamIds, originalPlayerIds, originalTeamIds );
					// Both out lists are filled together, so either one being empty means no
					// original player was found.
					if (originalPlayerIds.IsNullOrEmpty() || originalTeamIds.IsNullOrEmpty())
					{
						TeamOrganizationInfo.DebugLogPlayersList(response.players);
						onAction.Call(response);
					}
					else
					{
						service.isHold = true;
						// The follow-up uses the per-player team ids gathered alongside the
						// original ids rather than a single team id.
						ProtocolCommon.GetOriginalPlayerInfo(originalPlayerIds, originalTeamIds, (GetOriginalPlayerInfo.Response response2) =>
						{
							service.isHold = false;
							TeamOrganizationInfo.DebugLogPlayersList(response.players);
							onAction.Call(response);
						});
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					TeamOrganizationInfo.DebugLogPlayersList(response.players);
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// プレイヤーのオリジナルId、チームIDをもとに、オリジナルIDからプレイヤーのデータを取得する
		/// </summary>
		/// <param name="playerIds"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetOriginalPlayerInfo GetOriginalPlayerInfo(List<long> playerIds, Action<GetOriginalPlayerInfo.Response> onAction = null)
		{
			// Pairs every id with the user's team id from ApplicationModel.userInfo.
			var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			var teamId = model.userInfo.teamId;
			return GetOriginalPlayerInfo( playerIds, teamId, onAction );
		}

		public static GetOriginalPlayerInfo GetOriginalPlayerInfo(List<long> playerIds, long teamId, Action<GetOriginalPlayerInfo.Response> onAction = null)
		{
			List<long> teamIds = new List<long>(), playerIdsList = playerIds;
			// Expands the single team id into one copy per player id, as in the GetPlayersList
			// overload.
			teamIds = playerIdsList.Select((_player) => teamId).ToList();
			return GetOriginalPlayerInfo( playerIds, teamIds, onAction );
		}

		/// <summary>
		/// プレイヤーのオリジナルId、チームIDをもとに、オリジナルIDからプレイヤーのデータを取得する
		/// </summary>
		/// <param name="playerIds"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetOriginalPlayerInfo GetOriginalPlayerInfo(List<long> playerIds, List<long> teamIds, Action<GetOriginalPlayerInfo.Response> onAction = null)
		{
			GetOriginalPlayerInfo service = new GetOriginalPlayerInfo();
			// Same validation as GetPlayersList. Null or empty lists, or several team ids that do
			// not match the player count, return null and no request is sent.
			if (playerIds.IsNullOrEmpty() || teamIds.IsNullOrEmpty())
			{
				return null;
			}
			if ((teamIds.Count > 1) && (teamIds.Count != playerIds.Count))
			{
				return null;
			}
			// Each player id takes the team id at its own index, or the single team id when only
			// one is given.
			service.request.getPlayers = playerIds.Select((player, i) => new ComGetPlayerInfo { playerId = player, teamId = teamIds[(teamIds.Count > 1) ? i : 0] }).ToList();
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetOriginalPlayerInfo.Response response = s.responseObject as GetOriginalPlayerInfo.Response;
				if ( IsErrorProcessOutsideTeamOrganization( response.status ) )
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					// Every returned original player is stored in ApplicationModel before onAction
					// runs. This is why the list handlers wait for this callback before calling
					// their own.
					if( !( response.players.IsNullOrEmpty() ) )
					{
						foreach( OriginalPlayerInfo info in response.players )
						{
							MonoBehaviourSingleton<ApplicationModel>.Instance.SetOriginalPlayerInfo( info );
						}
					}
					// On accepted statuses the callback runs even when no players came back.
					onAction.Call( response );
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// Returns the originalPlayerId of each non-empty entry for which IsOriginal holds, in list
		/// order with repeats kept. An empty input gives an empty list.
		/// </summary>
		public static List<long> CollectOriginalPlayerId( List<PlayerInfo> infoList )
		{
			List<long> outPlayerIds = new List<long>();
			foreach (PlayerInfo info in infoList)
			{
				if (info.playerId == 0)
				{
					continue;
				}

				if( info.IsOriginal() )
				{
					outPlayerIds.Add( info.originalPlayerId );
				}
			}
			return outPlayerIds;
		}

		/// <summary>
		/// Appends to the caller's out lists instead of returning new ones. teamIds is read at the
		/// player's own index, so it must be at least as long as infoList. For players [id 0,
		/// original B], only B's originalPlayerId and teamIds[1] are appended.
		/// </summary>
		public static void CollectOriginalPlayerId(List<PlayerInfo> infoList, List<long> teamIds, List<long> outPlayerIds, List<long> outTeamIds)
		{
			for(int i = 0; i < infoList.Count; i++)
			{
				PlayerInfo info = infoList[i];
				if (info.playerId == 0)
				{
					continue;
				}

				if( info.IsOriginal() )
				{
					outPlayerIds.Add( info.originalPlayerId );
					outTeamIds.Add( teamIds[i] );
				}
			}
		}

		/// <summary>
		/// Applies the same filter to MiniPlayerInfo, which carries its own teamId, so no parallel
		/// team list is needed. This overload reads originalId rather than originalPlayerId.
		/// </summary>
		public static void CollectOriginalPlayerId(List<MiniPlayerInfo> infoList, List<long> outPlayerIds, List<long> outTeamIds)
		{
			foreach (MiniPlayerInfo info in infoList)
			{
				if (info.playerId == 0)
				{
					continue;
				}

				if (!info.IsOriginal())
				{
					continue;
				}

				outPlayerIds.Add(info.originalId);
				outTeamIds.Add(info.teamId);
			}
		}

		/// <summary>
		/// Single-player form used for the setupper and closer slots. It appends at most one id and
		/// one team id, always as a pair, which keeps both out lists the same length.
		/// </summary>
		public static void CollectOriginalPlayerId( MiniPlayerInfo info, List<long> outPlayerIds, List<long> outTeamIds )
		{
			if( info.playerId == 0 )
			{
				// 0はMiniPlayerInfoのデフォルトで存在しないためスキップ
				return;
			}

			if( !info.IsOriginal() )
			{
				return;
			}

			outPlayerIds.Add( info.originalId );
			outTeamIds.Add( info.teamId );
		}

		/// <summary>
		/// There is no IsOriginal check here: every order with a non-zero originalPlayerId is
		/// appended together with its teamId.
		/// </summary>
		public static void CollectOriginalPlayerId( List<ExciteMatchPlayerOrder> orders, List<long> outOriginalIds, List<long> outTeamIds )
		{
			foreach( var order in orders )
			{
				if( order.originalPlayerId == 0 )
				{
					// 0はExciteMatchPlayerOrderのデフォルトで存在しないためスキップ
					continue;
				}
				outOriginalIds.Add(order.originalPlayerId);
				outTeamIds.Add(order.teamId);
			}
		}

		/// <summary>
		/// Passes spEffectType 0 to the full overload.
		/// </summary>
		public static GetMiniFieldPlayersList GetMiniFieldPlayersList( int includeSlump, Action<GetMiniFieldPlayersList.Response> onAction = null, bool errorProcessDialog = true )
		{
			return GetMiniFieldPlayersList( 0, includeSlump, onAction, errorProcessDialog );
		}

		/// <summary>
		/// errorProcessDialog only affects the scene-dependent branch. When it is false, statuses
		/// 301 to 303 outside team organization go to onAction instead of a critical dialog, and
		/// other failing statuses still show the server error.
		/// </summary>
		public static GetMiniFieldPlayersList GetMiniFieldPlayersList( int spEffectType, int includeSlump, Action<GetMiniFieldPlayersList.Response> onAction = null, bool errorProcessDialog = true )
		{
			GetMiniFieldPlayersList service = new GetMiniFieldPlayersList();
			service.request.spEffectType = spEffectType;
			service.request.includeSlump = includeSlump;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetMiniFieldPlayersList.Response response = s.responseObject as GetMiniFieldPlayersList.Response;
				if (IsErrorProcessOutsideTeamOrganization( response.status ))
				{
					if (errorProcessDialog)
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
					}
					else
					{
						onAction.Call( response );
					}
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					List<long> originalPlayerIds = new List<long>();

					// オリジナルプレイヤーの情報を集める
					foreach( var o in response.originalDetails )
					{
						originalPlayerIds.Add( o.originalId );
					}

					if( originalPlayerIds.Count == 0 )
					{
						onAction.Call( response );
					}
					else
					{
						service.isHold = true;
						// The follow-up pairs every id with the user's team id through the
						// single-team overload.
						ProtocolCommon.GetOriginalPlayerInfo( originalPlayerIds, ( GetOriginalPlayerInfo.Response response2 ) =>
						{
							service.isHold = false;
							onAction.Call( response );
						} );
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					// The players are logged only on the server-error path.
					MiniCardInfo.DebugLogPlayers(response.fieldPlayers);
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// Equivalent to GetMiniFieldPlayersList with spEffectType 0 and errorProcessDialog false.
		/// </summary>
		public static GetMiniFieldPlayersList GetMiniFieldPlayersListNoErrorProcess( int includeSlump, Action<GetMiniFieldPlayersList.Response> onAction = null )
		{
			return GetMiniFieldPlayersList( 0, includeSlump, onAction, false );
		}

		/// <summary>
		/// Ids come from response.players through the MiniPlayerInfo collector, so each original id
		/// travels with that player's own team id.
		/// </summary>
		public static GetGvgFielders GetGvgFielders( int eventId, Action<GetGvgFielders.Response> onAction = null )
		{
			GetGvgFielders service = new GetGvgFielders();
			service.request.eventId = eventId;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) => 
			{
				var response = s.responseObject as GetGvgFielders.Response;
				if( IsErrorProcessOutsideTeamOrganization( response.status ) )
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					List<long> originalPlayerIds = new List<long>();
					List<long> teamIds = new List<long>();
					ProtocolCommon.CollectOriginalPlayerId( response.players, originalPlayerIds, teamIds );
					if( originalPlayerIds.Count == 0 )
					{
						onAction.Call( response );
					}
					else
					{
						service.isHold = true;
						// The gathered team ids are passed per player, so players from different
						// teams are looked up under their own team.
						ProtocolCommon.GetOriginalPlayerInfo( originalPlayerIds, teamIds, ( GetOriginalPlayerInfo.Response response2 ) =>
						{
							service.isHold = false;
							onAction.Call( response );
						} );
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					MiniCardInfo.DebugLogPlayers( response.players );
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// Passes spEffectType 0 to the full overload.
		/// </summary>
		public static GetMiniPitchersList GetMiniPitchersList( int includeSlump, Action<GetMiniPitchersList.Response> onAction = null, bool errorProcessDialog = true )
		{
			return GetMiniPitchersList( 0, includeSlump, onAction, errorProcessDialog );
		}

		/// <summary>
		/// Mirrors GetMiniFieldPlayersList for pitchers, including the errorProcessDialog switch on
		/// the scene-dependent branch.
		/// </summary>
		public static GetMiniPitchersList GetMiniPitchersList( int spEffectType, int includeSlump, Action<GetMiniPitchersList.Response> onAction = null, bool errorProcessDialog = true )
		{
			GetMiniPitchersList service = new GetMiniPitchersList();
			service.request.spEffectType = spEffectType;
			service.request.includeSlump = includeSlump;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetMiniPitchersList.Response response = s.responseObject as GetMiniPitchersList.Response;
				if (IsErrorProcessOutsideTeamOrganization( response.status ))
				{
					if (errorProcessDialog)
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
					}
					else
					{
						onAction.Call( response );
					}
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					List<long> originalPlayerIds = new List<long>();
					
					// オリジナルプレイヤーの情報を集める
					foreach( var o in response.originalDetails )
					{
						originalPlayerIds.Add( o.originalId );
					}

					if (originalPlayerIds.Count == 0)
					{
						onAction.Call(response);
					}
					else
					{
						service.isHold = true;
						// As with the field list, the original ids are all paired with the user's
						// team id.
						ProtocolCommon.GetOriginalPlayerInfo(originalPlayerIds, (GetOriginalPlayerInfo.Response response2) =>
						{
							service.isHold = false;
							onAction.Call(response);
						});
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					MiniCardInfo.DebugLogPlayers(response.pitchers);
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// Equivalent to GetMiniPitchersList with spEffectType 0 and errorProcessDialog false.
		/// </summary>
		public static GetMiniPitchersList GetMiniPitchersListNoErrorProcess( int includeSlump, Action<GetMiniPitchersList.Response> onAction = null )
		{
			return GetMiniPitchersList( 0, includeSlump, onAction, false );
		}

		/// <summary>
		/// Same flow as GetGvgFielders, applied to the pitcher request for the given event.
		/// </summary>
		public static GetGvgPitchers GetGvgPitchers( int eventId, Action<GetGvgPitchers.Response> onAction = null )
		{
			GetGvgPitchers service = new GetGvgPitchers();
			service.request.eventId = eventId;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) => 
			{
				var response = s.responseObject as GetGvgPitchers.Response;
				if( IsErrorProcessOutsideTeamOrganization( response.status ) )
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialogCritical( ( StatusCode )response.status, null, false );
				}
				else if( IsStatusOkInTeamOrganization( response.status ) )
				{
					// Original ids and their team ids are collected as pairs from
					// response.players.
					List<long> originalPlayerIds = new List<long>();
					List<long> teamIds = new List<long>();
					ProtocolCommon.CollectOriginalPlayerId( response.players, originalPlayerIds, teamIds );
					if( originalPlayerIds.Count == 0 )
					{
						onAction.Call( response );
					}
					else
					{
						service.isHold = true;
						ProtocolCommon.GetOriginalPlayerInfo( originalPlayerIds, teamIds, ( GetOriginalPlayerInfo.Response response2 ) =>
						{
							service.isHold = false;
							onAction.Call( response );
						} );
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
					MiniCardInfo.DebugLogPlayers( response.players );
					onAction.Call( response );
				}
			};
			return service;
		}

		/// <summary>
		/// 野手と投手のメンバー登録一覧を取得する(Mini版)
		/// </summary>
		/// <param name="currentTeam"></param>
		/// <param name="saveExecTime"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetMiniFirstTeamList GetMiniFirstTeamList(int currentTeam, bool saveExecTime, Action<GetMiniFirstTeamList.Response> onAction = null, bool showErrorDialog = true)
		{
			// Uses teamInfo.teamId, tournament id 0 and spEffectType 0.
			var teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			return GetMiniFirstTeamList( currentTeam, saveExecTime, teamId, 0, 0, onAction, showErrorDialog );
		}

		public static GetMiniFirstTeamList GetMiniFirstTeamList( int currentTeam, bool saveExecTime, int spEffectType, Action<GetMiniFirstTeamList.Response> onAction = null, bool showErrorDialog = true )
		{
			// Same as the overload above, but passes spEffectType through.
			var teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			return GetMiniFirstTeamList( currentTeam, saveExecTime, teamId, 0, spEffectType, onAction, showErrorDialog );
		}

		/// <summary>
		/// 野手と投手のメンバー登録一覧を取得する(Mini版)
		/// </summary>
		/// <param name="currentTeam"></param>
		/// <param name="saveExecTime"></param>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetMiniFirstTeamList GetMiniFirstTeamList(int currentTeam, bool saveExecTime, long teamID, int tournamentId, int spEffectType = 0, Action<GetMiniFirstTeamList.Response> onAction = null, bool showErrorDialog = true)
		{
			var service = CreateServiceGetMiniFirstTeamList( currentTeam, saveExecTime, teamID, tournamentId, spEffectType );
			ProtocolManager.Request( service );
			service.onReceiveResponse += (s) =>
			{
				// The handler ignores s and reads service.response inside
				// ResponseProcessGetMiniFirstTeamList.
				ResponseProcessGetMiniFirstTeamList( service, onAction, showErrorDialog );
			};

			return service;
		}

		/// <summary>
		/// Only builds the service with the request fields filled in; nothing is sent here.
		/// </summary>
		public static GetMiniFirstTeamList CreateServiceGetMiniFirstTeamList( int currentTeam, bool saveExecTime, long teamID, int tournamentId, int spEffectType = 0, Action<GetMiniFirstTeamList.Response> onAction = null, bool showErrorDialog = true )
		{
			var service = new GetMiniFirstTeamList();
			service.request.gameType = currentTeam;
			service.request.saveExecTimeFlag = saveExecTime ? 1 : 0;
			service.request.teamID = teamID;
			service.request.tournamentId = tournamentId;
			service.request.spEffectType = spEffectType;

			// includeSlump is 1 only when currentTeam is 0; any other game type sends 0.
			if (currentTeam == 0)
			{
				service.request.includeSlump = 1;
			}
			else
			{
				service.request.includeSlump = 0;
			}
			return service;
		}

		/// <summary>
		/// Handles a GetMiniFirstTeamList whose response has arrived. It has no scene-dependent
		/// critical branch, so statuses 301 to 303 are always treated as accepted here.
		/// </summary>
		public static void ResponseProcessGetMiniFirstTeamList( GetMiniFirstTeamList service, Action<GetMiniFirstTeamList.Response> onAction = null, bool showErrorDialog = true )
		{
			var response = service.response;
			if( IsStatusOkInTeamOrganization( response.status ) )
			{
				List<long> playerIds = new List<long>();
			
				// Each detail is stored in ApplicationModel straight away through
				// ToOriginalPlayerInfo, and its id is also queued for the full request, whose
				// results GetOriginalPlayerInfo stores afterwards.
				foreach( var detail in response.originalDetails )
				{
					playerIds.Add( detail.originalId );

					ApplicationModel model = MonoBehaviourSingleton<ApplicationModel>.Instance;
					model.SetOriginalPlayerInfo( detail.ToOriginalPlayerInfo() );
				}

				if( playerIds.Count == 0 )
				{
					onAction.Call( response );
				}
				else
				{
					service.isHold = true;
					// The follow-up uses the team id placed in the request, so the original ids
					// are looked up for the same team the list came from.
					ProtocolCommon.GetOriginalPlayerInfo( playerIds,service.request.teamID, ( GetOriginalPlayerInfo.Response response2 ) =>
					{
						service.isHold = false;
						onAction.Call( response );
					} );
				}
			}
			else if( !showErrorDialog )
			{
				// With showErrorDialog false, any non-accepted status, tournament errors included,
				// goes straight to the callback without a dialog.
				onAction.Call( response );
			}
			else if( IsErrorInTournament( response.status ) )
			{
				// On tournament errors the callback runs when the dialog button is pressed,
				// followed by termination through any TournamentSceneWorker found.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( StatusCode )response.status, ( button ) =>
				{
					onAction.Call( response );

					TournamentSceneWorker worker = SceneManager.FindWorker<TournamentSceneWorker>();
					if( worker != null )
					{
						worker.TerminateTournament();
					}
				}, false );
			}
			else
			{
				// Remaining statuses show the server error and still call back.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				onAction.Call( response );
			}
		}

		/// <summary>
		/// Chains the two helpers below: it builds the request, sends it, then processes the
		/// response when it arrives.
		/// </summary>
		public static GetGvgOrderInfo GetGvgOrderInfo( int eventId, Action<GetGvgOrderInfo.Response> onAction = null )
		{
			var service = CreateServiceGetGvgOrderInfo( eventId );
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				ResponseProcessGetGvgOrderInfo( service, onAction );
			};
			return service;
		}

		/// <summary>
		/// Builds the request for eventId without sending it.
		/// </summary>
		public static GetGvgOrderInfo CreateServiceGetGvgOrderInfo( int eventId, Action<GetGvgOrderInfo.Response> onAction = null )
		{
			var service = new GetGvgOrderInfo();
			service.request.eventId = eventId;
			return service;
		}

		/// <summary>
		/// No dialog is shown for any status: non-accepted responses go straight to onAction. On
		/// accepted statuses, original ids are gathered from the six line-up groups, bench and
		/// single slots included, and each id is paired with its player's team id.
		/// </summary>
		public static void ResponseProcessGetGvgOrderInfo( GetGvgOrderInfo service, Action<GetGvgOrderInfo.Response> onAction = null )
		{
			var response = service.response;
			if( IsStatusOkInTeamOrganization( response.status ) )
			{
				List<long> playerIds = new List<long>();
				List<long> teamIds = new List<long>();

				CollectOriginalPlayerId( response.fielders, playerIds, teamIds );
				CollectOriginalPlayerId( response.benchPlayers, playerIds, teamIds );
				CollectOriginalPlayerId( response.starters, playerIds, teamIds );
				CollectOriginalPlayerId( response.relievers, playerIds, teamIds );
				CollectOriginalPlayerId( response.setupper, playerIds, teamIds );
				CollectOriginalPlayerId( response.closer, playerIds, teamIds );

				if( playerIds.Count == 0 )
				{
					onAction.Call( response );
				}
				else
				{
					// Held until the original data for the whole line-up has been requested and
					// handled.
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo( playerIds, teamIds, ( GetOriginalPlayerInfo.Response response2 ) =>
					{
						service.isHold = false;
						onAction.Call( response );
					} );
				}
			}
			else
			{
				onAction.Call( response );
			}
		}

		/// <summary>
		/// Status 0 goes to onAction when one is given. Any other status goes to errorAction as a
		/// ProtocolStatusCode when one is given, otherwise to the server-error dialog, so each
		/// failure is handled by exactly one of the two.
		/// </summary>
		public static GetPreparationTeamfacility RequestGetPreparationTeamfacility( int type, Action<GetPreparationTeamfacility.Response> onAction, Action<ProtocolStatusCode> errorAction = null )
		{
			GetPreparationTeamfacility service = new GetPreparationTeamfacility();
			service.request.type = type;
			ProtocolManager.Request( service );
			service.onReceiveResponse += ( s ) =>
			{
				GetPreparationTeamfacility.Response response = s.responseObject as GetPreparationTeamfacility.Response;
				if( response.status == 0 )
				{
					if( onAction != null )
					{
						onAction( response );
					}
				}
				else if( errorAction != null )
				{
					errorAction( ( ProtocolStatusCode )response.status );
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}
			};
			return service;
		}

		/// <summary>
		/// サーバから日時を取得する
		/// </summary>
		/// <param name="onAction"></param>
		/// <returns></returns>
		public static GetGameDateTime RequestGetGameDateTime(Action<GetGameDateTime.Response> onAction = null)
		{
			GetGameDateTime service = new GetGameDateTime();
			// RequestUsual takes the completion callback directly. The server time is stored
			// before onAction runs, so the callback already sees the updated RealServerTime.
			ProtocolManager.RequestUsual(service, (s) =>
			{
				GetGameDateTime.Response response = service.response;
				RealServerTime.SetRealServerTime(response.gameDateTime);
				onAction.Call(response);
			});
			return service;
		}

		/// <summary>
		/// 指定の画面遷移状態をサーバ側にセットする
		/// </summary>
		public static TransitionScreen RequestTransitionScreen(int type, Action<TransitionScreen.Response> onAction = null)
		{
			TransitionScreen service = new TransitionScreen();
			service.request.screenId = type;
			// The callback receives service.response without any status check here.
			ProtocolManager.RequestUsual(service, (s) =>
			{
				TransitionScreen.Response response = service.response;
				if (onAction != null)
				{
					onAction(response);
				}
			});
			return service;
		}

		/// <summary>
		/// 初回マニュアルを見終わった事を報告
		/// </summary>
		public static PassedFirstManual RequestPassedFirstManual( int id, Action<PassedFirstManual.Response> onAction = null )
		{
			PassedFirstManual service = new PassedFirstManual();
			service.request.id = id;
			// The completion callback forwards service.response to onAction.
			ProtocolManager.RequestUsual( service, ( s ) =>
			{
				onAction.Call( service.response );
			} );
			return service;
		}

		/// <summary>
		/// チームの編成系でテレビ操作が発生した際に読み込みが止まるため、
		/// 特殊なエラーハンドリング処理を発動する必要があるステータスコード
		/// これらのエラーについては、編成系の処理において
		/// 個別にエラーハンドリング処理を行う必要がある
		/// </summary>
		public static bool IsStatusOkInTeamOrganization( int statusCode )
		{
			// Accepts status 0 and the three player-lookup statuses 301 to 303. In the handlers
			// that call IsErrorProcessOutsideTeamOrganization first, those three reach the
			// accepted branch only while a team-organization worker exists.
			switch( ( StatusCode )statusCode )
			{
				case StatusCode.SC_PLAYER_NOT_FOUND: // 301 選手が見つからなかった際のステータスコード
				case StatusCode.SC_CLARIFY_DOESNT_BELONG_TEAM: // 302 対象の選手がチームに存在しない
				case StatusCode.SC_THE_TEAM_OF_IS_NOT_TAKE_THE_RIGHT_ACTION: // 303 自チームの選手かどうかのチェックのステータス
				case StatusCode.SC_OK: // 0 ステータスOK
					{
						return true;
					}
			}
			return false;
		}

		/// <summary>
		/// チームの編成系でテレビ操作が発生した際に読み込みが止まるため、
		/// 特殊なエラーハンドリング処理を発動する必要があるステータスコード
		/// これらのエラーについては、編成系の処理において
		/// 個別にエラーハンドリング処理を行う必要がある
		/// </summary>
		public static bool IsErrorProcessOutsideTeamOrganization(int statusCode)
		{
			// The result depends on the current scene: whenever a TeamOrganizationSceneWorker is
			// found, this returns false.
			var worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
			if (!worker)
			{
				// With no such worker, only 301, 302 and 303 return true; status 0 and every other
				// status return false.
				switch ((StatusCode)statusCode)
				{
				case StatusCode.SC_PLAYER_NOT_FOUND: // 301 選手が見つからなかった際のステータスコード
				case StatusCode.SC_CLARIFY_DOESNT_BELONG_TEAM: // 302 対象の選手がチームに存在しない
				case StatusCode.SC_THE_TEAM_OF_IS_NOT_TAKE_THE_RIGHT_ACTION: // 303 自チームの選手かどうかのチェックのステータス
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns true only for the out-of-period and missing-entry tournament statuses. Both
		/// first-team list handlers use it to choose the dialog that ends the tournament.
		/// </summary>
		public static bool IsErrorInTournament( int statusCode )
		{
			switch( ( StatusCode )statusCode )
			{
				case StatusCode.OUT_OF_PERIOD_TOURNAMENT:
				case StatusCode.TOURNAMENT_ENTRY_NOT_EXIST:
					{
						return true;
					}
			}
			return false;
		}

		/// <summary>
		/// スーパーチャンス回数取得
		/// </summary>
		/// <returns></returns>
		public static GetUseSCCount RequestGetUseSCCount(CommonDefine.ConsumptionSce effectType, Action<GetUseSCCount.Response> action = null)
		{
			GetUseSCCount service = new GetUseSCCount();
			// The enum value is sent as its integer.
			service.request.effectType = (int)effectType;
			ProtocolManager.RequestUsual(service, (s) =>
			{
				GetUseSCCount.Response response = service.response;
				if (action != null)
				{
					action(response);
				}
			});
			return service;
		}

		/// <summary>
		/// パートナーポイント使用可能上限の戦力増加分を取得
		/// </summary>
		/// <returns></returns>
		public static GetPointInfo RequestGetPointInfo(bool isBackground = false, Action<GetPointInfo.Response> action = null)
		{
			GetPointInfo service = new GetPointInfo();
			// isBackground chooses RequestBackground instead of Request; the response handling is
			// the same for both.
			if( isBackground )
			{
				ProtocolManager.RequestBackground( service );
			}
			else
			{
				ProtocolManager.Request( service );
			}
			
			service.onReceiveResponse += ( s ) =>
			{
				GetPointInfo.Response response = s.responseObject as GetPointInfo.Response;
				// Only status 0 reaches action. Any other status shows the server error and action
				// is not called.
				if (response.status == 0)
				{
					if (action != null)
					{
						action(response);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			return service;
		}
	}
}
