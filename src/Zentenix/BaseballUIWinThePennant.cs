/*
 * Shows a victory banner for pennant, interleague, climax tournament or champion series wins, with
 * the winning team's name and logo. OnStart finds and caches the four banner children, the team
 * label and logo, and the root object, then hides root. A ShowWinningPennant message carries a
 * RequestData whose game type picks the banner; the banner and root are activated before tween
 * group 0 plays. HideWinningPennant, TerminateUI and SceneExit all deactivate the current banner
 * and root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
	public class BaseballUIWinThePennant : BaseballUIMonoBehavior
	{
		/// <summary>
		/// This is the payload expected with ShowWinningPennant. sceneData supplies the team name
		/// and gameType chooses the banner.
		/// </summary>
		public class RequestData
		{
			public BaseballSceneData sceneData;
			public UIBaseballHelper.GameType gameType;
		}

		private enum WinningGameType
		{
			None,
			Pennant,
			InterLeague,
			ClimaxTournament,
			ChampionSeries,
		}

		private class TeamObject
		{
			public GameObject parentObject;
			public UILabel teamName;
			public UITexture teamLogo;
		}

		/// <summary>
		/// Holds the banner activated by the last show, or null once hidden. The hide handler uses
		/// it to deactivate only that banner.
		/// </summary>
		private GameObject currentWinningGameType;
		private Dictionary<WinningGameType, GameObject> winningRecordObjects = new Dictionary<WinningGameType, GameObject>();
		GameObject rootObject;
		TeamObject teamObject = new TeamObject();

		protected override void OnStart()
		{
			// Dictionary.Add throws on a repeated key, so OnStart must run only once per instance.
			winningRecordObjects.Add( WinningGameType.Pennant, UnityExtention.FindChild( gameObject, "Pennant", true ) );
			winningRecordObjects.Add( WinningGameType.InterLeague, UnityExtention.FindChild( gameObject, "Interleague", true ) );
			winningRecordObjects.Add( WinningGameType.ClimaxTournament, UnityExtention.FindChild( gameObject, "Climax_Tournament", true ) );
			winningRecordObjects.Add( WinningGameType.ChampionSeries, UnityExtention.FindChild( gameObject, "Champion_Series", true ) );

			messageResponse.Add( BaseballEventMessage.MessageType.ShowWinningPennant, ResponseShowWinningRecord );
			messageResponse.Add( BaseballEventMessage.MessageType.HideWinningPennant, ResponseHideWinningRecord );
			messageResponse.Add( BaseballEventMessage.MessageType.TerminateUI, ResponseHideWinningRecord );
			messageResponse.Add( BaseballEventMessage.MessageType.SceneExit, ResponseHideWinningRecord );

			teamObject.parentObject = UnityExtention.FindChild( gameObject, "Team", true );
			// The label and logo stay null when their children are missing, and ShowTeamData then
			// skips filling the team.
			if( teamObject.parentObject != null )
			{
				GameObject obj = UnityExtention.FindChild( teamObject.parentObject, "Label_Team_Name", true );
				if( obj != null )
				{
					teamObject.teamName = obj.GetComponent<UILabel>();
				}

				obj = UnityExtention.FindChild( teamObject.parentObject, "Team_Logo", true );
				if( obj != null )
				{
					teamObject.teamLogo = obj.GetComponent<UITexture>();
				}
			}

			rootObject = UnityExtention.FindChild( gameObject, "root", true );
			if( rootObject != null )
			{
				rootObject.SetActive( false );
			}
			currentWinningGameType = null;
		}

		private void ResponseShowWinningRecord( BaseballEventMessage message )
		{
			// Stopping running coroutines first keeps a repeated show from overlapping an earlier
			// one.
			this.StopAllCoroutines();
			StartCoroutine( CoResponseShowWinningRecord( message ) );
		}

		private IEnumerator CoResponseShowWinningRecord( BaseballEventMessage message )
		{
			RequestData requestData = message.GetUserData<RequestData>();
			BaseballSceneData sceneData = requestData.sceneData;
			BaseballSceneAtBatData atbatData = sceneData.CurrentAtBatData;
			UIBaseballHelper.GameType gameType = requestData.gameType;
			switch( gameType )
			{
			case UIBaseballHelper.GameType.Pennant:
				currentWinningGameType = winningRecordObjects[ WinningGameType.Pennant ];
				break;
			case UIBaseballHelper.GameType.Interleague:
				currentWinningGameType = winningRecordObjects[ WinningGameType.InterLeague ];
				break;
			case UIBaseballHelper.GameType.ClimaxTournament:
				currentWinningGameType = winningRecordObjects[ WinningGameType.ClimaxTournament ];
				break;
			case UIBaseballHelper.GameType.ChampionSeries:
				currentWinningGameType = winningRecordObjects[ WinningGameType.ChampionSeries ];
				break;
			// Any game type not listed here falls back to the pennant banner.
			default:
				currentWinningGameType = winningRecordObjects[ WinningGameType.Pennant ];
				break;
			}
			currentWinningGameType.SetActive( true );

			ShowTeamData( sceneData, atbatData );

			if( rootObject != null )
			{
				rootObject.SetActive( true );
			}

			UIPlayTween tween = GetComponent<UIPlayTween>();
			tween.tweenGroup = 0;
			tween.Play( true );
			// The coroutine finishes in its first step, and nothing here waits.
			yield break;
		}

		private void ShowTeamData( BaseballSceneData sceneData, BaseballSceneAtBatData atbatData )
		{
			if( teamObject.teamName == null ||
				teamObject.teamLogo == null )
			{
				return;
			}

			// Home is the default when sceneInfo is null. Otherwise VictoryTeam Home picks Home
			// and any other value picks Visitor.
			ConstBaseballCommon.TeamSide side = ConstBaseballCommon.TeamSide.Home;
			if( UIBaseballHelper.sceneInfo != null )
			{
				if( UIBaseballHelper.sceneInfo.param.victoryTeam == UIBaseballHelper.VictoryTeam.Home )
				{
					side = ConstBaseballCommon.TeamSide.Home;
				}
				else
				{
					side = ConstBaseballCommon.TeamSide.Visitor;
				}
			}

			// The logo comes from the same side as the name, so a visitor win shows the visitor's
			// logo material.
			BaseballTeamAppearanceData appearanceData = ( side == ConstBaseballCommon.TeamSide.Home ) ? BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData : BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;

			teamObject.teamName.text = sceneData.GetTeamData( side ).TeamName;
			teamObject.teamLogo.material = appearanceData.TeamLogoMaterial;
		}

		private void ResponseHideAnimation( BaseballEventMessage message )
		{
			UIPlayTween tween = GetComponent<UIPlayTween>();
			tween.tweenGroup = 1;
			tween.Play( true);
		}

		private void ResponseHideWinningRecord( BaseballEventMessage message )
		{
			if( currentWinningGameType != null )
			{
				currentWinningGameType.gameObject.SetActive( false );
				currentWinningGameType = null;
			}
			
			if( rootObject != null )
			{
				rootObject.SetActive( false );
			}
		}
	}
}
