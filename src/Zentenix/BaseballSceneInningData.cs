/*
 * Builds one half-inning's record by walking a shared list of at-bat scenes from a given index.
 * Each scene is tagged with the inning and batting order, and the base runners are tracked from
 * scene to scene until three outs are reached. The scenes it takes in become AtBatData, and runs,
 * hits and errors are totalled from them. `initializeFromAtBatData` must run first. The query
 * methods then read AtBatData, and several of them index it directly without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// イニング成績詳細データ
	/// </summary>
	public class BaseballSceneInningData
	{
		/// <summary>
		/// Keys accepted by getStats; an id not listed makes it return 0.
		/// </summary>
		public enum StatsId
		{
			STATS_ID_RUNS = 0,
			STATS_ID_HITS = 1,
			STATS_ID_ERRORS = 2,
		}

		public ConstBaseballCommon.Inning Inning;
		public ConstBaseballCommon.InningSide InningSide;

		public BaseballSceneInningData() { }
		public BaseballSceneInningData( ConstBaseballCommon.Inning inningNo, ConstBaseballCommon.InningSide inningSide )
		{
			// Zero-based index taken from the enum's integer value, so an Inning whose value is 1
			// gives InningNo 0.
			InningNo	= (int)inningNo - 1;
			InningSide	= inningSide;
			Inning		= inningNo;
		}


		#region Attribute

		public int InningNo { get ; private set ; }
		/// <summary>
		/// Gives the same result as OffenseTeamSide: Top maps to Home, any other side to Away.
		/// </summary>
		public ConstBaseballCommon.TeamSide TeamSide { get { return ( InningSide==ConstBaseballCommon.InningSide.Top ) ? ConstBaseballCommon.TeamSide.Home : ConstBaseballCommon.TeamSide.Away ; } }
		public ConstBaseballCommon.TeamSide OffenseTeamSide { get { return ( InningSide==ConstBaseballCommon.InningSide.Top ) ? ConstBaseballCommon.TeamSide.Home : ConstBaseballCommon.TeamSide.Away ; } }
		/// <summary>
		/// Home only for Bottom; Top and any other side give Away.
		/// </summary>
		public ConstBaseballCommon.TeamSide DefenseTeamSide { get { return ( InningSide==ConstBaseballCommon.InningSide.Bottom ) ? ConstBaseballCommon.TeamSide.Home : ConstBaseballCommon.TeamSide.Away ; } }
		public int Score { get ; private set ; }
		public int HitNum { get ; private set ; }
		public int ErrorNum { get ; private set ; }
		/// <summary>
		/// Stays null until `initializeFromAtBatData` runs; each call replaces it with a fresh
		/// list.
		/// </summary>
		public List<BaseballSceneAtBatData> AtBatData { get ; private set ; }
		#endregion // ! Attribute



		/// <summary>
		/// １打席毎の詳細データリストから作る
		/// </summary>
		public int initializeFromAtBatData( List<BaseballSceneAtBatData> atBatDataList, int currentIndex, int battingOrder )
		{
			// The scene objects themselves are shared with the caller's list, so the field writes
			// below change the caller's entries too.
			AtBatData = new List<BaseballSceneAtBatData> () ;
			int		outCount = 0;
			// Slot 0 is the batter and slots 1–3 are first to third base; each holds a batting
			// order, and -1 means empty.
			int[]	atPreBaseRosterIndexList = new int[4] { battingOrder, -1, -1, -1 } ;
			int[]	atPostBaseRosterIndexList = new int[4] { -1, -1, -1, -1 };

			// Declared outside the loop, but it is always reassigned before it is read.
			int forcedBase = 0;
			for( int i=currentIndex, n=atBatDataList.Count; i<n; i++ )
			{
				var atBatData = atBatDataList[i];
				atBatData.BattingOrderNo = battingOrder;
				atBatData.InningNo = InningNo;
				atBatData.InningSide = InningSide;

				// Refreshes the batter slot every scene, because the previous scene's post state
				// never fills slot 0.
				atPreBaseRosterIndexList[0] = battingOrder;



				// Base the batter reaches; 0 means the batter did not reach a base, and 4 means
				// the batter scored.
				int goalBase = 0;
				// 打席毎のアウトを初期化
				atBatData.Outs = 0;
				// 打席毎にアウトを足す
				atBatData.OutCount = outCount;

				switch( atBatData.SceneType )
				{
				case ConstBaseballScene.SceneType.Batted:
				case ConstBaseballScene.SceneType.Pitbat:
					// Strike and Ball leave goalBase at 0, so no batter is placed; all other
					// listed results settle the batter from entry 0.
					switch( atBatData.PitBatResult )
					{
					case ConstBaseballScene.PitBatType.Strike:
					case ConstBaseballScene.PitBatType.Ball:
						break;
					case ConstBaseballScene.PitBatType.StrikeOut:
					case ConstBaseballScene.PitBatType.Walk:
					case ConstBaseballScene.PitBatType.Intentional:
					case ConstBaseballScene.PitBatType.HitByPitch:
					case ConstBaseballScene.PitBatType.WildPitch:
					case ConstBaseballScene.PitBatType.Batted:
					case ConstBaseballScene.PitBatType.PassedBall:
					case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
						switch( atBatData.RunnerResultList[0] )
						{
						case ConstBaseballScene.RunnerResultType.Fout:
						case ConstBaseballScene.RunnerResultType.Tout:
							atBatData.Outs++;
							outCount++;
							break;
						case ConstBaseballScene.RunnerResultType.Safe:
							goalBase = atBatData.RunnerToGoList[0];
							break;
						case ConstBaseballScene.RunnerResultType.None:
						// Treated the same as Safe: the batter goes to RunnerToGoList[0].
						case ConstBaseballScene.RunnerResultType.Stay:
							// None, Stayが入ってるときがある。
							// 暫定的に以下の処理を追加。
							goalBase = atBatData.RunnerToGoList[0];
							break;
						}
						break;
					}

					// Post state is rebuilt from scratch; a runner who is not written back below
					// is off the bases.
					for( int j=0; j<atPostBaseRosterIndexList.Length; j++ )
					{
						atPostBaseRosterIndexList[j] = -1;
					}
					// 塁をセットする(ゴールしたらクリア)

					for( int j=3; j>=1; j-- )
					{
						// Runners are read from third down to first; if two runners target the
						// same base, the one handled later (the lower base) overwrites it.
						if( atPreBaseRosterIndexList[j] >=0 )
						{
							switch ( atBatData.RunnerResultList[j] )
							{
							case ConstBaseballScene.RunnerResultType.Fout:
							case ConstBaseballScene.RunnerResultType.Tout:
								atPostBaseRosterIndexList[j] = -1;
								atBatData.Outs++;
								outCount++;
								break;
							case ConstBaseballScene.RunnerResultType.Safe:
								forcedBase = atBatData.RunnerToGoList[j];
								// Base 4 is home: the runner scored and takes no base slot.
								if( forcedBase == 4 )
								{
								}
								else if( forcedBase>0 && forcedBase<4 )
								{
									atPostBaseRosterIndexList[atBatData.RunnerToGoList[j]] = atPreBaseRosterIndexList[j];
								}
								break;

							// 暫定処理
							case ConstBaseballScene.RunnerResultType.None:
							case ConstBaseballScene.RunnerResultType.Stay:
								forcedBase = atBatData.RunnerToGoList[j];
								if( forcedBase>0 && forcedBase<4 )
								{
									atPostBaseRosterIndexList[atBatData.RunnerToGoList[j]] = atPreBaseRosterIndexList[j];
								}
								break;
							}
						}
						else
						{
							// No runner on this base, so any result stored for it is reset to
							// None.
							atBatData.RunnerResultList[j] = ConstBaseballScene.RunnerResultType.None;
						}
					}

					// Example: pre {5,-1,2,-1} on a single (batter Safe to 1, runner on second
					// Safe to 4) gives post {-1,5,-1,-1}.
					if ( goalBase == 4 )
					{
						// ホームラン
					}
					else if( goalBase>0 && goalBase<4 )
					{
						atPostBaseRosterIndexList[goalBase] = battingOrder;
					}

					// 塁の状況をセットする
					for( int j=0; j<atBatData.preBaseSituationData.Length; j++ )
					{
						// Copies as many slots as the scene's arrays hold, which must not exceed
						// 4.
						atBatData.preBaseSituationData[j] = atPreBaseRosterIndexList[j];
					}
					for( int j=0; j<atBatData.postBaseSituationData.Length; j++ )
					{
						atBatData.postBaseSituationData[j] = atPostBaseRosterIndexList[j];
					}

					for( int j=0; j<atPostBaseRosterIndexList.Length; j++)
					{
						// This scene's post state becomes the next scene's pre state.
						atPreBaseRosterIndexList[j] = atPostBaseRosterIndexList[j];
					}
					// The scene itself decides who bats next; this value is used by the next scene
					// and by the batter slot.
					battingOrder = atBatData.getNextBattingOrder();
					break;
				case ConstBaseballScene.SceneType.Switch:
					// A Switch scene records the current bases unchanged and does not advance the
					// batting order.
					for( int j=0; j<atBatData.preBaseSituationData.Length; j++ )
					{
						atBatData.preBaseSituationData[j] = atPreBaseRosterIndexList[j];
					}
					for( int j=0; j<atBatData.postBaseSituationData.Length; j++ )
					{
						atBatData.postBaseSituationData[j] = atPostBaseRosterIndexList[j];
					}
					break;
				}
				// とりあえずデータのみを追加
				AtBatData.Add( atBatData );

				// ３つのアウトでループを抜ける
				if( outCount >= 3 )
				{
					// The scene that makes the third out is kept; scenes after it are left for the
					// next inning.
					break;
				}
			}

			int score = 0;
			int errorNum = 0;
			int hitNum = 0;
			for( int i=0; i<AtBatData.Count; i++ )
			{
				
				// Hits and errors are counted once per scene flagged by isHit/isError, not per
				// play within the scene.
				score += AtBatData[i].Run;
				//エラー
				if (AtBatData[i].isError() == true)
				{
					errorNum++;
				}
				//ヒット
				if(AtBatData[i].isHit() == true)
				{
					hitNum++;
				}
			}
			Score = score;
			HitNum = hitNum;
			ErrorNum = errorNum;


			// Adding this count to currentIndex gives the index of the first scene not yet
			// consumed.
			return AtBatData.Count;
		}

		/// <summary>
		/// 最後の結果が出たシーンの取得
		/// </summary>
		public BaseballSceneAtBatData getLastMatchSceneAtBatData()
		{
			BaseballSceneAtBatData	matchSceneAtBatData	= null ;
			if( AtBatData != null )
			{
				if( AtBatData.Count > 0 )
				{
					matchSceneAtBatData = AtBatData[AtBatData.Count - 1];
				}
			}
			// Null both before initialization and when no scenes were taken.
			return matchSceneAtBatData ;
		}

		/// <summary>
		/// 最後の結果が出た打順を返す
		/// </summary>
		public int getLastBattingOrder()
		{
		    if( AtBatData != null )
			{
				if( AtBatData.Count > 0 )
				{
					var lastAtBatData = AtBatData[AtBatData.Count - 1];
					return lastAtBatData.BattingOrderNo;
				}
			}
			// -1 means there is no scene to read a batting order from.
			return -1;
		}


		public int getSceneNum()
		{
			return (AtBatData != null) ? AtBatData.Count : 0;
		}

		/// <summary>
		/// 連続通し番号から対応する結果が出た試合中打席データを取得
		/// </summary>
		public BaseballSceneAtBatData getMatchSceneAtBatDataFromSceneNo( int sceneNo )
		{
			// Out-of-range numbers give null.
			if( 0 <= sceneNo && sceneNo < AtBatData.Count )
			{
				return AtBatData[sceneNo];
			}
			return null;
		}

		/// <summary>
		/// 指定したローカルシーン番号に対応する結果が出た試合中打席データを取得
		/// </summary>
		public BaseballSceneAtBatData getMatchSceneAtBatDataFromLocalSceneNo( int sceneNo )
		{
			BaseballSceneAtBatData retAtBatData = null;

			if( AtBatData.Count > 0 )
			{
				// A negative number selects the last scene, a number past the end gives null, and
				// an empty list gives null.
				if( 0 <= sceneNo && sceneNo < AtBatData.Count )
				{
					retAtBatData = AtBatData[sceneNo];
				}
				else if( sceneNo < 0 )
				{
					retAtBatData = AtBatData[AtBatData.Count-1];
				}
			}

			return retAtBatData;
		}

		public int getStats( StatsId statsId )
		{
			switch( statsId )
			{
			case StatsId.STATS_ID_ERRORS:
				return ErrorNum;
			case StatsId.STATS_ID_HITS:
				return HitNum;
			case StatsId.STATS_ID_RUNS:
				return Score;
			}
			return 0;
		}

		/// <summary>
		/// イニング中に打者登場リストを返す
		/// </summary>
		public List<long> getBatterPlayerIdList( BaseballSceneData matchSceneData )
		{
			List<long> batterIdList = new List<long>();

			foreach( var atBatData in AtBatData )
			{
				// Only scenes for which `isFinishBattedScene` is true count, so the result lines
				// up with `getBattedResultAtBatDataList`.
				if( atBatData != null && atBatData.isFinishBattedScene() )
				{
					var player = atBatData.Batter;

					// A scene with no batter object adds 0, which keeps the positions aligned.
					long playerId = 0;
					if( player != null )
					{
						playerId = player.getPlayerId();
					}
					batterIdList.Add( playerId );
				}
			}

			return batterIdList;
		}

		/// <summary>
		/// イニング中のインプレー打席中データのリストを返す
		/// </summary>
		public List<BaseballSceneAtBatData> getBattedResultAtBatDataList()
		{
			List<BaseballSceneAtBatData> retList = new List<BaseballSceneAtBatData>();

			foreach( var atBatData in AtBatData )
			{
				if( atBatData != null && atBatData.isFinishBattedScene() )
				{
					retList.Add( atBatData );
				}
			}

			return retList;
		}

		/// <summary>
		/// イニングの最初のバッターから、打席が回る順の打順データのリストを返す
		/// （デフォルトでは３人分）
		/// </summary>
		/// <param name="max">取得する人数</param>
		public List<int> getDueUpRosterIndexList( int max = 3 )
		{
			// Returns null, not an empty list, when the inning has no scenes.
			if( AtBatData.Count > 0 )
			{
				List<int> dueUpList = new List<int>();

				var firstScene = AtBatData[0];
				int nextBattingOrder = firstScene.BattingOrderNo;
				for( int i=0; i<max; i++ ) 
				{
					// Uses the lineup held by the first scene. Each value is read from
					// offenseBattingOrder at the current order.
					int uniform = firstScene.offenseBattingOrder[nextBattingOrder];
					dueUpList.Add( uniform );
					// Wraps through nine spots; for example, starting at order 7 with max 3 reads
					// 7, 8, 0.
					nextBattingOrder = ( nextBattingOrder + 1 ) % 9;
				}
				return dueUpList;
			}
			return null;
		}



	} // ! class BaseballSceneInningData

} // ! namespace Zentenix 
