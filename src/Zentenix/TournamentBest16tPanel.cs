/*
 * Opens the Best 16 tournament tree screen. CoOpen waits until application data is ready and
 * stores the tree response. Below tournament status 8 it hides both bracket halves and the final
 * panel. Otherwise SetGameList fills in the final panel and hands the games to one or two
 * TournamentBest16TeamList halves. After the base open finishes, ScrollList plays a tween toward
 * the relevant side. A tree with more than eight teams counts as full. The final is taken to be
 * the last game in the list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class TournamentBest16tPanel : UIElement
	{
		[Serializable]
		public class ButtonGroup
		{
		}

		[Serializable]
		public class ResultObjects
		{
			public UISprite TournamentIcon;
			public UILabel TournamentName;
			public UISprite TournamentBlock;
		}
		
		[Serializable]
		public class PanelGroup
		{
			public TournamentResultPanel ResultPanel;
		}

		public ButtonGroup Buttons;
		public ResultObjects resultObjects;
		public PanelGroup Panels;

		/// <summary>
		/// Set in CoOpen. It is read by IsFullTournament, IsLeftSideBlock, OnClickFinalRound and
		/// SetGameList.
		/// </summary>
		GetTournamentTreeResult.Response best16Response;

		[SerializeField] GameObject  scrollView;
		[SerializeField] TournamentBest16TeamList  teamListLeft;
		[SerializeField] TournamentBest16TeamList  teamListRight;
		[SerializeField] GameObject finalPanel;

		/// <summary>
		/// The last entry of the game list, set by SetFinalRoundInfomation.
		/// </summary>
		ProtocolService.Param.TournamentTreeGame finalRoundGameData;

		/// <summary>
		/// True when the final's play value is 0. It is passed to the bracket halves as isWinPanel,
		/// which colors their final line.
		/// </summary>
		bool isFinalRoundEnd;

		private void Start ()
		{
		}

		public override void OnDestroy()
		{
			resultObjects.TournamentBlock = null;
			resultObjects.TournamentIcon = null;
			resultObjects.TournamentName = null;

			base.OnDestroy();
		}

		private  void Update ()
		{
		}

		/// <summary>
		/// Yields one frame per loop until dataReady is true. The argument must be a
		/// GetTournamentTreeResult.Response.
		/// </summary>
		protected override IEnumerator CoOpen( object o )
		{
			while( !ApplicationCore.dataReady )
			{
				yield return null;
			}

			best16Response = (GetTournamentTreeResult.Response)o;

			if( TournamentSceneWorker.currentTournamentInfo.tournamentStatus < 8 )
			{
				teamListLeft.gameObject.SetActive( false );
				teamListRight.gameObject.SetActive( false );
				finalPanel.SetActive( false );

				yield return StartCoroutine( base.CoOpen( o ) );
			}
			else
			{
				isFinalRoundEnd = false;
				SetGameList();

				// ScrollList runs only after the base open coroutine has completed.
				yield return StartCoroutine( base.CoOpen( o ) );

				ScrollList();
			}
		}

		/// <summary>
		/// More than eight teams means two halves. Eight or fewer teams means only the right list
		/// is shown, in Best8 mode.
		/// </summary>
		bool IsFullTournament()
		{
			if( best16Response.tournamentTreeTeams.Count > 8 )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Blocks 1 to 8 belong to the left half; for example, block 9 is on the right.
		/// </summary>
		bool IsLeftSideBlock()
		{
			if(best16Response.block <= 8 )
			{
				//Aブロック～Hブロックだったら
				return true;
			}
			return false;
		}

		/// <summary>
		/// Expects the "Tournament" board to have at least two TweenPosition components. Index 0
		/// scrolls to the left half of a full tree; index 1 is used in every other case.
		/// </summary>
		public void ScrollList()
		{
			GameObject board = UnityExtention.FindChild( scrollView.gameObject , "Tournament" , true  );

			if( board != null )
			{
				TweenPosition[]  tps = board.GetComponents<TweenPosition>();

				if( tps != null )
				{
					if( IsFullTournament() )
					{
						if( IsLeftSideBlock() )
						{
							tps[0].PlayForward();
						}
						else
						{
							tps[1].PlayForward();
						}
					}
					else
					{
						tps[1].PlayForward();
					}
				}
			}
		}

		/// <summary>
		/// Returns every tween on the board to its start so that ScrollList can play it again.
		/// </summary>
		public void AnimationReSet()
		{
			GameObject board = UnityExtention.FindChild( scrollView.gameObject , "Tournament" , true  );
			
			if( board != null )
			{
				TweenPosition[]  tps = board.GetComponents<TweenPosition>();
				
				foreach( TweenPosition  tp in tps )
				{
					tp.ResetToBeginning();
				}
			}
		}

		/// <summary>
		/// Works like OnClickPanel in the bracket halves, but uses the final's game and searches
		/// all teams in the response.
		/// </summary>
		public void OnClickFinalRound()
		{
			List<ProtocolService.Param.TournamentTreeTeam> toutenamentList = new List<ProtocolService.Param.TournamentTreeTeam>();
			
			foreach( ProtocolService.Param.TournamentTreeTeam  team in best16Response.tournamentTreeTeams )
			{
				if( team.id == finalRoundGameData.leftTeamId )
				{
					toutenamentList.Add(team);
			    }
			}
			
			foreach( ProtocolService.Param.TournamentTreeTeam  team in best16Response.tournamentTreeTeams )
			{
				if( team.id == finalRoundGameData.rightTeamId )
				{
					toutenamentList.Add(team);
			    }
			}

			SeHandler.Instance.Play(0);

			Panels.ResultPanel.OpenPanel(TournamentResultPanel.ResultPanelType.Best16Schedule);
			Panels.ResultPanel.Panels.Schedule.SetGameList( finalRoundGameData ,toutenamentList );
		
			Panels.ResultPanel.SetLeftSideMenuButtonState( TournamentResultPanel.ScreenState.Best16PanelResultList , -1 , -1 );
		}

		/// <summary>
		/// gameList must not be empty. winTeam is the last team whose id equals winTeamId. If no
		/// team matches, winTeam stays null and the winner display stays hidden.
		/// </summary>
		void SetFinalRoundInfomation( List<ProtocolService.Param.TournamentTreeGame> gameList , List<ProtocolService.Param.TournamentTreeTeam>  teamList )
		{
			finalPanel.SetActive( true );

			finalRoundGameData = gameList[gameList.Count - 1];

			ProtocolService.Param.TournamentTreeTeam winTeam = null;

			foreach( ProtocolService.Param.TournamentTreeTeam team in teamList  )
			{
				if( team.id == finalRoundGameData.winTeamId )
				{
					winTeam = team;
				}
			}

			GameObject wc = UnityExtention.FindChild( finalPanel ,  "Icon_WCT" , true);
			GameObject tm = UnityExtention.FindChild( finalPanel ,  "Icon_Tournament" , true);

			if( wc != null && tm != null )
			{
				if( TournamentSceneWorker.tournamentType == Define.CommonDefine.Transition.WorldCup )
				{
					wc.SetActive(true);
					tm.SetActive(false);
				}
				else
				{
					wc.SetActive(false);
					tm.SetActive(true);
				}
			}

			GameObject gameButton = UnityExtention.FindChild( finalPanel ,  "Button_Game" , true);

			// The game button appears only in a full tree. Its label shows the final's time, and
			// its click handler is OnClickFinalRound.
			if( gameButton != null )
			{
				if( !IsFullTournament() )
				{
					gameButton.SetActive(false);
				}
				else
				{
					gameButton.SetActive(true);

					GameObject labelNode = UnityExtention.FindChild( gameButton , "Label" ,  true);

					if( labelNode != null )
					{
						UILabel  label = labelNode.GetComponent<UILabel>();

						if( label != null )
						{
							label.text = finalRoundGameData.time;
						}
					}

					UIButtonCustom  b = gameButton.GetComponent<UIButtonCustom>();

					if( b != null )
					{
						EventDelegate.Add( b.onClick , OnClickFinalRound );
					}
				}
			}

			GameObject winner = UnityExtention.FindChild( finalPanel ,  "Winner" , true);

			// The winner display starts hidden. It is shown only when a winning team was found and
			// tournamentStatus is 9 or higher.
			winner.SetActive(false);

			if( winner != null && winTeam != null)
			{
				if( TournamentSceneWorker.currentTournamentInfo.tournamentStatus >= 9 )
				{
					winner.SetActive(true);

					GameObject textNode =  UnityExtention.FindChild( winner , "Label_Caption" , true );

					if( textNode != null )
					{
						UILabel teamName = textNode.GetComponent<UILabel>();

						if( teamName != null )
						{
							teamName.text = winTeam.name;

							GameObject nameNode = UnityExtention.FindChild( textNode , "TeamName" , true );
							if( nameNode != null )
							{
								UITeamName uiTeamName = nameNode.GetComponent<UITeamName>();

								if( uiTeamName != null )
								{
									// The name component also receives the current tournament id.
									uiTeamName.Set( winTeam.name ,winTeam.id  , false , TournamentSceneWorker.currentTournamentInfo.tournamentId);	
								}
							}
						}
					}

					TeamLogoManager tlm = MonoBehaviourSingleton<TeamLogoManager>.Instance;
					GameObject logo = UnityExtention.FindChild( winner , "Teamlogo" , true );
					if( logo != null && tlm != null )
					{
						tlm.SetTeamLogo( logo , TeamLogoManager.GetTeamLogoID(winTeam.logo) , TeamLogoManager.GetTeamLogoColorID(winTeam.logo) , false , null );
					}
				}
				else
				{
					winner.SetActive(false);
				}
			}
		}

		private void SetGameList()
		{
			List<ProtocolService.Param.TournamentTreeGame>  gameList = best16Response.tournamentTreeGames;
			List<ProtocolService.Param.TournamentTreeTeam>  teamList = best16Response.tournamentTreeTeams;

			// Must run first, because it sets finalRoundGameData, which is read next.
			SetFinalRoundInfomation( gameList ,teamList );

			if( finalRoundGameData.play == 0 )
			{
				isFinalRoundEnd = true;
			}
			else
			{
				isFinalRoundEnd = false;
			}

			// Not full: the whole game list goes to the right list with blockIndex 0.
			if( !IsFullTournament() )
			{
				// 真ん中だけ
				teamListLeft.gameObject.SetActive(false);
				teamListRight.gameObject.SetActive(true);
				teamListRight.SetBest16List( gameList , teamList , Panels , 0 , TournamentBest16TeamList.BestPanelType.Best8 , isFinalRoundEnd );
			}
			else
			{
				teamListLeft.gameObject.SetActive(true);
				teamListRight.gameObject.SetActive(true);
				
				List<ProtocolService.Param.TournamentTreeGame>  leftGameList = new List<ProtocolService.Param.TournamentTreeGame>();
				List<ProtocolService.Param.TournamentTreeGame>  rightGameList = new List<ProtocolService.Param.TournamentTreeGame>();

				// For a full tree, games are expected in this order: four left first-round games,
				// four right, two left, two right, one left, one right. The left half gets indexes
				// 0-3, 8-9 and 12, and the right half gets 4-7, 10-11 and 13. Each half receives
				// seven games.
				int count = 0;

				// 左の1回戦
				for(  int i = 0 ; i < 4 ; i ++ )
				{
					leftGameList.Add( gameList[count] );
					count++;
				}
				// 右の1回戦
				for(  int i = 0 ; i < 4 ; i ++ )
				{
					rightGameList.Add( gameList[count] );
					count++;
				}
				// 左の準々決勝
				for(  int i = 0 ; i < 2 ; i ++ )
				{
					leftGameList.Add( gameList[count] );
					count++;
				}
				// 右の準々決勝
				for(  int i = 0 ; i < 2 ; i ++ )
				{
					rightGameList.Add( gameList[count] );
					count++;
				}
				// 左の準決勝
				for(  int i = 0 ; i < 1 ; i ++ )
				{
					leftGameList.Add( gameList[count] );
					count++;
				}
				// 右の準決勝
				for(  int i = 0 ; i < 1 ; i ++ )
				{
					rightGameList.Add( gameList[count] );
					count++;
				}

				teamListLeft.SetBest16List( leftGameList , teamList , Panels , 0 , TournamentBest16TeamList.BestPanelType.Best16 ,isFinalRoundEnd );
				teamListRight.SetBest16List( rightGameList , teamList , Panels , 8 , TournamentBest16TeamList.BestPanelType.Best16  , isFinalRoundEnd);
			}
		}
	}
}
