/*
 * Shows record banners such as no-hitter, perfect game, shutout or cycle hit, filling playerInfo
 * with the player's name, image, team name, logo and team colour. OnStart finds and caches five
 * banner children by name and routes five message types. ShowWinningRecord walks the scene's match
 * records using the current pitcher, and ShowCycleHit uses the current batter. Both load the
 * player image before starting tween group 0. HideWinningRecord only plays hide tween group 1,
 * while TerminateUI and SceneExit deactivate playerInfo and every cached banner.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


namespace Zentenix
{
	public class BaseballUIWinningRecord : BaseballUIMonoBehavior 
	{
		[SerializeField] GameObject			playerInfo;
		[SerializeField] UILabel			playerName;
		[SerializeField] UILabel			teamName;
		[SerializeField] UITexture			playerImage;
		[SerializeField] UITexture			teamLogo;
	    [SerializeField] UISprite colorOverlay;

		private enum WinningRecordType
		{
			None,
			NoNo,
			Perfect,
			CycleHit,
			Complete,
			ShutOut,
		}
		
		/// <summary>
		/// Keyed by record type. HideWinningRecord deactivates every value, so each entry needs a
		/// child found by name.
		/// </summary>
		private Dictionary<WinningRecordType, GameObject> winningRecordObjects = new Dictionary<WinningRecordType, GameObject>();

		protected override void OnStart()
		{
			winningRecordObjects.Add( WinningRecordType.NoNo, UnityExtention.FindChild( gameObject, "No_Hit_No_Run", true ) );
			winningRecordObjects.Add( WinningRecordType.Perfect, UnityExtention.FindChild( gameObject, "Perfect" , true ) ) ;
			winningRecordObjects.Add( WinningRecordType.CycleHit, UnityExtention.FindChild( gameObject, "Cycle_Hit" , true ) );
			winningRecordObjects.Add( WinningRecordType.Complete, UnityExtention.FindChild( gameObject, "Complete Game", true ) );
			winningRecordObjects.Add( WinningRecordType.ShutOut, UnityExtention.FindChild( gameObject, "Shutout", true ) );

			messageResponse.Add( BaseballEventMessage.MessageType.ShowWinningRecord, ResponseShowWinningRecord );
			messageResponse.Add( BaseballEventMessage.MessageType.HideWinningRecord, ResponseHideAnimation );
			messageResponse.Add( BaseballEventMessage.MessageType.ShowCycleHit, ResponseShowCycleHit );
			messageResponse.Add( BaseballEventMessage.MessageType.TerminateUI, ResponseHideWinningRecord );
			messageResponse.Add( BaseballEventMessage.MessageType.SceneExit, ResponseHideWinningRecord );
		}
		
		private void ResponseShowWinningRecord( BaseballEventMessage message )
		{
			// Stopping first cancels a show still loading its image, so two shows never fill the
			// same labels at once.
			this.StopAllCoroutines();
			StartCoroutine( CoResponseShowWinningRecord( message ) );
		}

		private IEnumerator CoResponseShowWinningRecord( BaseballEventMessage message )
		{
			var sceneData = message.GetUserData<BaseballSceneData>();
			var atbatData = sceneData.CurrentAtBatData;
			// Each match record refills the same playerInfo panel and plays tween group 0 again. A
			// null entry skips the fill but still plays the tween. Record types other than the
			// three handled activate no banner.
			foreach(var matchData in sceneData.MatchRecordInfoList)
			{
				playerInfo.SetActive( true );
				BaseballScenePlayerData playerData = atbatData.Pitcher;
				if( matchData != null )
				{
					switch( matchData.Type )
					{
					case ConstBaseballCommon.MatchPointType.NoHitNoRun:
					{
						winningRecordObjects[ WinningRecordType.NoNo ].SetActive( true );
					}
					break;
					case ConstBaseballCommon.MatchPointType.PerfectGame:
					{
						winningRecordObjects[ WinningRecordType.Perfect ].SetActive( true );
					}
					break;
					case ConstBaseballCommon.MatchPointType.Shutout:
					{
						winningRecordObjects[ WinningRecordType.ShutOut ].SetActive( true );
					}
					break;
					}
					BaseballTeamAppearanceData appearanceData;

					// The team shown is the side opposite atbatData.TeamSide, paired with the
					// pitcher, whereas the cycle-hit path uses the same side for the batter.
					if( atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home )
					{
						appearanceData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
						teamName.text = sceneData.GetTeamData( ConstBaseballCommon.TeamSide.Visitor ).TeamName;
					}
					else 
					{
						appearanceData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
						teamName.text = sceneData.GetTeamData( ConstBaseballCommon.TeamSide.Home ).TeamName;
					}


					teamLogo.material = appearanceData.TeamLogoMaterial;
				    Color tempcolor = appearanceData.UITeamColor;
				    // Only RGB is taken from the team colour, so the overlay keeps its own alpha.
				    colorOverlay.color = new Color( tempcolor.r, tempcolor.g, tempcolor.b, colorOverlay.color.a );

					playerName.text = playerData.getName();
					PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec( playerData.PersonalInfo );
					// The image stays disabled while CoLoadPlayerMiddleImage runs, so the previous
					// player's picture is not shown. The loop waits for each load before moving to
					// the next record.
					playerImage.enabled = false;
	                yield return StartCoroutine( CoLoadPlayerMiddleImage( spec, playerData.PersonalInfo.IsMyself, playerImage ) );
					playerImage.enabled = true;
				}
				UIPlayTween tween = GetComponent<UIPlayTween>();
				tween.tweenGroup = 0;
				tween.Play(true);
			}
		}

		private void ResponseShowCycleHit( BaseballEventMessage message )
		{
			this.StopAllCoroutines();
			StartCoroutine( CoShowCycleHit( message ) );
		}

		private IEnumerator CoShowCycleHit( BaseballEventMessage message )
		{
			var sceneData = message.GetUserData<BaseballSceneData>();
			var atbatData = sceneData.CurrentAtBatData;

			TweenAlpha tweenAlpha = playerInfo.GetComponent<TweenAlpha>();
			if( tweenAlpha != null )
			{
				// Setting the alpha to 0 before activation makes the panel start transparent
				// before tween group 0 plays.
				tweenAlpha.value = 0;
			}
			playerInfo.SetActive( true );

			
			BaseballScenePlayerData playerData = atbatData.Batter;
			// Unlike the match-record path, the cycle-hit banner is activated unconditionally, and
			// the team shown is the batter's own side.
			winningRecordObjects[ WinningRecordType.CycleHit ].SetActive( true );

			BaseballTeamAppearanceData appearanceData;

			if( atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor )
			{
				appearanceData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
				teamName.text = sceneData.GetTeamData( ConstBaseballCommon.TeamSide.Visitor ).TeamName;
			}
			else 
			{
				appearanceData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
				teamName.text = sceneData.GetTeamData( ConstBaseballCommon.TeamSide.Home ).TeamName;
			}
			
			teamLogo.material = appearanceData.TeamLogoMaterial;
		    Color tempcolor = appearanceData.UITeamColor;
		    colorOverlay.color = new Color( tempcolor.r, tempcolor.g, tempcolor.b, colorOverlay.color.a );

			playerName.text = playerData.getName();


			PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec( playerData.PersonalInfo );
			playerImage.enabled = false;
			yield return StartCoroutine( CoLoadPlayerMiddleImage( spec, playerData.PersonalInfo.IsMyself, playerImage ) );
			playerImage.enabled = true;

			UIPlayTween tween = GetComponent<UIPlayTween>();
			tween.tweenGroup = 0;
			tween.Play(true);


			yield break;
		}

		private void ResponseHideAnimation( BaseballEventMessage message )
		{
			UIPlayTween tween = GetComponent<UIPlayTween>();
			tween.tweenGroup = 1;
			tween.Play(true);
		}

		private void ResponseHideWinningRecord( BaseballEventMessage message )
		{
			HideWinningRecord();
		}

		private void HideWinningRecord()
		{
			playerInfo.SetActive( false );
			// Every cached banner is deactivated, whichever one was shown.
			foreach( var obj in winningRecordObjects )
			{
				obj.Value.SetActive( false );
			}
		}
	}
}
