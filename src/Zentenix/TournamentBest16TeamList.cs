/*
 * Fills one half of a tournament bracket with teams and game results. SetBest16List stores the
 * games, teams and panels it is given. It builds teamBlockList, which maps the eight block numbers
 * of this half to the teams found in those games. It then fills each team slot with a block
 * letter, a name and a logo, colors each game's lines by that game's state, and tints the final
 * line. Each game button is bound to OnClickPanel with its game. SetBest16List must run before any
 * click, because OnClickPanel reads teamDatas and panels, which only SetBest16List assigns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Zentenix;
using Zentenix.Define;

namespace Zentenix
{
	public  class  TournamentBest16TeamList : MonoBehaviourExtends
	{
		/// <summary>
		/// Slots assigned in the inspector. The nth TeamObject shows block blockIndex+n+1. Each
		/// TournamentGameObject is paired by position with the gameData entry at the same index.
		/// </summary>
		[Serializable]
		public class ObjectGroup
		{	
			public UISprite FinalRoundLine;
			public List<TeamObject> TeamObjects;
			public List<TournamentGameObject> TournamentGameObjects;
		}

		[Serializable]
		public class TeamObject
		{	
			public UISprite BlockName;
			public GameObject BlockRepresentative;
			public UITexture teamLogo;
			public UILabel TeamName;
			public UISprite BackGround;
		}

		/// <summary>
		/// One bracket game: a clickable button, a time label, and a pair of line sprites on each
		/// side.
		/// </summary>
		[Serializable]
		public class TournamentGameObject
		{	
			public UIButton Button;
			public UILabel  GameTime;
			public GameLines GameLineLeft; 
			public GameLines GameLineRight;
		}

		/// <summary>
		/// SetGameData colors Line_1 on both sides alike, and uses Line_2 to mark which side won.
		/// </summary>
		[Serializable]
		public class GameLines
		{
			public UISprite Line_1;
			public UISprite Line_2;
		}

		public ObjectGroup objects;

		/// <summary>
		/// Assigned by SetBest16List. OnClickPanel searches teamDatas for the two teams of the
		/// clicked game.
		/// </summary>
		List<ProtocolService.Param.TournamentTreeGame> gameDatas ;
		List<ProtocolService.Param.TournamentTreeTeam> teamDatas ;

		[SerializeField] public GameObject listParent;
		[SerializeField] public GameObject gameListPanel;

		/// <summary>
		/// baseLineColor marks a game that has not been reached yet. winnerLineColor marks a
		/// winner's path, a game in progress, and the final line once the final has been played.
		/// </summary>
		readonly Color baseLineColor = new Color(0.227f ,0.227f ,0.227f ,1.0f);
		readonly Color winnerLineColor = new Color(1.0f ,0.0f ,0.0f ,1.0f);
		readonly Color myTeamColor = new Color(0.815f ,0.545f ,0.0f ,1.0f);
		readonly Color baseTeamColor = new Color(0.227f ,0.227f ,0.227f ,1.0f);
		readonly Color LoseTeamColor = new Color(0.1f ,0.1f ,0.1f ,1.0f);

		/// <summary>
		/// Supplies the ResultPanel that OnClickPanel opens.
		/// </summary>
		private TournamentBest16tPanel.PanelGroup panels;

		 /// <summary>
		 /// Keyed by 1-based block number and rebuilt on every SetBest16List call. A block only has
		 /// an entry when a game places a known team in it, and SetTeamObject blanks the slots of
		 /// blocks with no entry.
		 /// </summary>
		 Dictionary<int ,ProtocolService.Param.TournamentTreeTeam>  teamBlockList;

		/// <summary>
		/// With Best16, the last game slot is passed to SetGameData as the last game.
		/// </summary>
		public enum BestPanelType
		{
			None = -1 ,
			Best8 ,
			Best16 ,
		}
		
		void Start ()
		{
		}

		/// <summary>
		/// Releases the references held in the serialized groups; the scene objects themselves are
		/// not destroyed. Null lists and null slots are skipped.
		/// </summary>
		public void OnDestroy()
		{
			objects.FinalRoundLine = null;

			if( objects.TeamObjects != null )
			{
				foreach( TeamObject  to in objects.TeamObjects )
				{
					if( to != null )
					{
						destroyTeamObject( to );
					}
				}
				objects.TeamObjects = null;
			}
			if( objects.TournamentGameObjects != null )
			{
				foreach( TournamentGameObject o in objects.TournamentGameObjects )
				{
					if( o != null )
					{
						destroyTournamentGameObject( o );
					}
				}
				objects.TournamentGameObjects = null;
			}

			listParent = null;
			gameListPanel = null;
		}
		
		/// <summary>
		/// Clears the slot's references only.
		/// </summary>
		private void destroyTeamObject( TeamObject teamObject )
		{
			teamObject.BackGround = null;
			teamObject.BlockName = null;
			teamObject.BlockRepresentative = null;
			teamObject.teamLogo = null;
			teamObject.TeamName = null;
		}
		
		private void destroyTournamentGameObject( TournamentGameObject o )
		{
			o.Button = null;
			o.GameTime = null;
			o.GameLineLeft.Line_1 = null;
			o.GameLineLeft.Line_2 = null;
			o.GameLineLeft = null;
			o.GameLineRight.Line_1 = null;
			o.GameLineRight.Line_2 = null;
			o.GameLineRight = null;
		}
		
		void Update ()
		{
		}

		/// <summary>
		/// Reached through the EventDelegate that SetGameData binds, with the game stored as its
		/// parameter. The left team is collected first and the right team second, so the schedule
		/// always receives them in that order. A team id that is missing from teamDatas makes the
		/// list shorter, and a duplicated id adds that team more than once.
		/// </summary>
		public void OnClickPanel( ProtocolService.Param.TournamentTreeGame game )
		{
			List<ProtocolService.Param.TournamentTreeTeam> toutenamentList = new List<ProtocolService.Param.TournamentTreeTeam>();
			
			foreach( ProtocolService.Param.TournamentTreeTeam  team in teamDatas )
			{
				if( team.id == game.leftTeamId )
				{
					toutenamentList.Add(team);
			    }
			}
			
			foreach( ProtocolService.Param.TournamentTreeTeam  team in teamDatas )
			{
				if( team.id == game.rightTeamId )
				{
					toutenamentList.Add(team);
			    }
			}

			// Plays click sound 0, opens the schedule view, passes it the game and its teams, then
			// updates the side menu buttons.
			SeHandler.Instance.Play(0);

			panels.ResultPanel.OpenPanel(TournamentResultPanel.ResultPanelType.Best16Schedule);
			panels.ResultPanel.Panels.Schedule.SetGameList( game ,toutenamentList );

			panels.ResultPanel.SetLeftSideMenuButtonState( TournamentResultPanel.ScreenState.Best16PanelResultList , -1 , -1 );
		}

		/// <summary>
		/// Called by TournamentBest16tPanel with blockIndex 0 for the left half and 8 for the right
		/// half. gameData needs at least as many entries as TournamentGameObjects, because games
		/// are read by slot index. isWinPanel controls only the color of the final line.
		/// </summary>
		public void SetBest16List( List<ProtocolService.Param.TournamentTreeGame> gameData ,
		                          List<ProtocolService.Param.TournamentTreeTeam> teamData ,
		                          TournamentBest16tPanel.PanelGroup panelList , 
		                          int blockIndex , 
		                          BestPanelType panelType ,
		                          bool isWinPanel )
		{
			// A fresh dictionary on each call, so no teams from an earlier call are carried over.
			teamBlockList = new Dictionary< int, ProtocolService.Param.TournamentTreeTeam >();

			panels = panelList;
			gameDatas = gameData;
			teamDatas = teamData;

			Dictionary<int ,ProtocolService.Param.TournamentTreeTeam> list = new Dictionary< int ,ProtocolService.Param.TournamentTreeTeam>();

			// Walks the eight blocks of this half using 1-based numbers. With blockIndex 8, the
			// loop checks blocks 9 to 16.
			for( int i = 0 ; i < 8 ; i++ )
			{
				int index = blockIndex + i + 1;

				foreach( ProtocolService.Param.TournamentTreeGame game in gameData )
				{
					// Because this is an else-if, a game whose left block matches is never checked
					// on its right side. The ContainsKey checks keep the first team found for a
					// block, so later games that list the same block are ignored.
					if( game.leftTeamBlock == index )
					{
						foreach( ProtocolService.Param.TournamentTreeTeam team in teamData )
						{
							if( team.id == game.leftTeamId )
							{
								if( !list.ContainsKey(index) )
								{
									list.Add( index , team );
								}
							}
						}
					}
					else if( game.rightTeamBlock == index )
					{
						foreach( ProtocolService.Param.TournamentTreeTeam team in teamData )
						{
							if( team.id == game.rightTeamId )
							{
								if( !list.ContainsKey(index) )
								{
									list.Add( index , team );
								}
							}
						}
					}
				}
			}

			// Copies the entries into teamBlockList in ascending block order.
			var  orderdList = from x in list orderby x.Key ascending select x;
			foreach( KeyValuePair< int ,ProtocolService.Param.TournamentTreeTeam> obj in orderdList )
			{
				teamBlockList.Add( obj.Key , obj.Value );
			}

			// Each slot is passed a 0-based block number, which SetTeamObject makes 1-based. For
			// example, with blockIndex 8, the third slot gets 8+2=10, which becomes block 11 and
			// the letter K.
			int count = 0;
			foreach( TeamObject teamObject in objects.TeamObjects )
			{
				SetTeamObject( teamData , teamObject , blockIndex + count);
				count++;
			}

			if( blockIndex >= 8)
			{
				blockIndex = 7;
			}

			count = 0;
			// In Best16 mode, only the final slot gets true for isLastGame.
			foreach( TournamentGameObject gameObject in objects.TournamentGameObjects )
			{
				if( panelType == BestPanelType.Best16 && count == objects.TournamentGameObjects.Count - 1)
				{
					SetGameData( gameData[count] , gameObject , true );
				}
				else
				{
					SetGameData( gameData[count] , gameObject , false );
				}

				count++;
			}

			// Looks up the "Line_Final" child under this object. It is colored red when isWinPanel
			// is true and grey otherwise; nothing happens if the child or its sprite is missing.
			GameObject finalLineObject = UnityExtention.FindChild( base.gameObject ,  "Line_Final" , true);

			if( finalLineObject != null )
			{
				UISprite line = finalLineObject.GetComponent<UISprite>();

				if( line != null )
				{
					if(  isWinPanel == true )
					{
						line.color = winnerLineColor;
					}
					else
					{
						line.color = baseLineColor;
					}
				}
			}
		}
		
		/// <summary>
		/// A play value of 0 is treated as a finished game. When finished, Line_1 turns red on both
		/// sides and Line_2 turns red only on the winner's side. Any winTeamId other than
		/// leftTeamId counts as a right-side win. An unfinished game whose round equals
		/// currentGameRound+1 is shown as in progress, with both Line_1 red. Any other unfinished
		/// game keeps every line grey.
		/// </summary>
		private void SetGameData( ProtocolService.Param.TournamentTreeGame game , TournamentGameObject gameObject , bool isLastGame)
		{
			if( game.play == 0 )
			{
				if( game.leftTeamId == game.winTeamId )
				{
					//左のチームが勝ったとき
					 gameObject.GameLineLeft.Line_1.color = winnerLineColor;
					gameObject.GameLineLeft.Line_2.color = winnerLineColor;
					gameObject.GameLineRight.Line_1.color = winnerLineColor;
					gameObject.GameLineRight.Line_2.color = baseLineColor;
				}
				else
				{
					//右のチームが勝ったとき
					gameObject.GameLineLeft.Line_1.color = winnerLineColor;
					gameObject.GameLineLeft.Line_2.color = baseLineColor;
					gameObject.GameLineRight.Line_1.color = winnerLineColor;
					gameObject.GameLineRight.Line_2.color = winnerLineColor;
				}
			}
			else
			{
				if( game.round == TournamentSceneWorker.currentGameRound + 1)
				{
					//進行中のゲーム
					gameObject.GameLineLeft.Line_1.color = winnerLineColor;
					gameObject.GameLineLeft.Line_2.color = baseLineColor;
					gameObject.GameLineRight.Line_1.color = winnerLineColor;
					gameObject.GameLineRight.Line_2.color = baseLineColor;
				}
				else
				{
					//まだプレイされていないゲーム
					gameObject.GameLineLeft.Line_1.color = baseLineColor;
					gameObject.GameLineLeft.Line_2.color = baseLineColor;
					gameObject.GameLineRight.Line_1.color = baseLineColor;
					gameObject.GameLineRight.Line_2.color = baseLineColor;
				}
			}

			gameObject.GameTime.text = game.time;
			
			// Binds OnClickPanel by its method name. Its first parameter is set to this game, so
			// the click passes the game back to OnClickPanel.
			EventDelegate dele = new EventDelegate( this , "OnClickPanel" );
			EventDelegate.Parameter param = dele.parameters[0];
			param.value = game;

			// Each call replaces the listener, so a button always carries the game it was last
			// given, even when the list is set up again.
			gameObject.Button.onClick.Clear();
			gameObject.Button.onClick.Add( dele);
		}
		
		/// <summary>
		/// blockIndex arrives 0-based and is made 1-based. Values 1 to 16 map to the block sprites
		/// A to P; any other value leaves the sprite unchanged.
		/// </summary>
		void SetTeamObject( List<ProtocolService.Param.TournamentTreeTeam> teamList ,TeamObject teamObject , int blockIndex)
		{
			blockIndex ++;
			switch( blockIndex )
			{
			case 1:
				teamObject.BlockName.spriteName = "UIParts_text_block_A";
				break;
			case 2:
				teamObject.BlockName.spriteName = "UIParts_text_block_B";
				break;
			case 3:
				teamObject.BlockName.spriteName = "UIParts_text_block_C";
				break;
			case 4:
				teamObject.BlockName.spriteName = "UIParts_text_block_D";
				break;
			case 5:
				teamObject.BlockName.spriteName = "UIParts_text_block_E";
				break;
			case 6:
				teamObject.BlockName.spriteName = "UIParts_text_block_F";
				break;
			case 7:
				teamObject.BlockName.spriteName = "UIParts_text_block_G";
				break;
			case 8:
				teamObject.BlockName.spriteName = "UIParts_text_block_H";
				break;
			case 9:
				teamObject.BlockName.spriteName = "UIParts_text_block_I";
				break;
			case 10:
				teamObject.BlockName.spriteName = "UIParts_text_block_J";
				break;
			case 11:
				teamObject.BlockName.spriteName = "UIParts_text_block_K";
				break;
			case 12:
				teamObject.BlockName.spriteName = "UIParts_text_block_L";
				break;
			case 13:
				teamObject.BlockName.spriteName = "UIParts_text_block_M";
				break;
			case 14:
				teamObject.BlockName.spriteName = "UIParts_text_block_N";
				break;
			case 15:
				teamObject.BlockName.spriteName = "UIParts_text_block_O";
				break;
			case 16:
				teamObject.BlockName.spriteName = "UIParts_text_block_P";
				break;
			}

			// When a team holds this block, its name, name component and logo are shown. The team
			// type then sets the decoration: Other hides the background, MyTeam shows the
			// team-color background, and MyTeamRepresentative also shows the representative mark.
			// Any other type value leaves both unchanged.
			if( teamBlockList.ContainsKey(blockIndex) )
			{
				ProtocolService.Param.TournamentTreeTeam team = teamBlockList[blockIndex];
				
				teamObject.TeamName.text = team.name;
				
				TournamentSceneWorker.SetTeamNameComponent( teamObject.TeamName.gameObject ,"TeamName" , team.name , team.id );
				teamObject.teamLogo.gameObject.SetActive( true );
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogo( teamObject.teamLogo.gameObject , TeamLogoManager.GetTeamLogoID(team.logo), TeamLogoManager.GetTeamLogoColorID(team.logo), false , null ); 

				
				switch((CommonDefine.TournamentTeamType)team.type)
				{
				case CommonDefine.TournamentTeamType.Other:
					//ほか
					teamObject.BlockRepresentative.SetActive( false );
					teamObject.BackGround.gameObject.SetActive( false );
					break;
				case CommonDefine.TournamentTeamType.MyTeam:
					//自チーム
					teamObject.BlockRepresentative.SetActive( false );
					teamObject.BackGround.color = myTeamColor;
					teamObject.BackGround.gameObject.SetActive( true );
					break;
				case CommonDefine.TournamentTeamType.MyTeamRepresentative:
					//自チーム＆代表
					teamObject.BlockRepresentative.SetActive( true );
					teamObject.BackGround.color = myTeamColor;
					teamObject.BackGround.gameObject.SetActive( true );
					break;
				}
			}
			else
			{
				// An empty block clears the name, hides the "TeamName" child, and hides the logo,
				// the representative mark and the background.
				teamObject.TeamName.text = string.Empty;

				GameObject nameNode = UnityExtention.FindChild( teamObject.TeamName.gameObject , "TeamName" , true );
				if( nameNode != null )
				{
					nameNode.SetActive( false );
				}
				
				teamObject.teamLogo.gameObject.SetActive( false );
				teamObject.BlockRepresentative.SetActive( false );
				teamObject.BackGround.gameObject.SetActive(  false);
			}
		}	
	}
}
