/*
 * Keeps the in-game scoreboard current: every UpdateStats message redraws the ball, strike and out
 * lamps, base runners, inning, team names, scores, pitch count and team colours. CatchBall shows
 * the pitch's speed and type in the ballData panel and updates the pitch count to include the
 * current pitch. FieldingBeginOverview hides that panel again two seconds later. UpdateStats also
 * hides ballData, so the panel is visible only between a catch and the next update or timeout.
 * Index 0 of teamNameLabel and inningSide is the visitor side and index 1 the home side.
 */
using UnityEngine;
using System.Collections;
using Zentenix;

namespace Zentenix
{
	public class BaseballUIStatsInGame : BaseballUIMonoBehavior
	{

		[SerializeField]
		private GameObject[] runners;
		[SerializeField]
		private GameObject[] ballCount;
		[SerializeField]
		private GameObject[] strikeCount;
		[SerializeField]
		private GameObject[] outCount;
		[SerializeField]
		private UILabel inningLabel;
		[SerializeField]
		private UILabel ballCountLabel;
		[SerializeField]
		private UILabel[] scoreLabel;
		[SerializeField]
		private UILabel[] teamNameLabel;
		[SerializeField]
		private GameObject[] inningSide;
		[SerializeField]
		private GameObject ballData;

		/// <summary>
		/// Team names are cut to at most this many characters on the scoreboard.
		/// </summary>
		private readonly int teamNameLength = 4;

		protected override void OnStart()
		{
			messageResponse.Add( BaseballEventMessage.MessageType.UpdateStats, this.ResponseUpdateStats );
			messageResponse.Add( BaseballEventMessage.MessageType.CatchBall, this.ResponseCatchBall );
			messageResponse.Add( BaseballEventMessage.MessageType.FieldingBeginOverview, this.ResponseFieldingBeginOverview );
		}

		private void ResponseUpdateStats( BaseballEventMessage message )
		{
			var data = message.data as BaseballSceneData;
			if( data == null )
			{
				return;
			}

			BaseballTeamAppearanceData visitorAppearanceData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
			BaseballTeamAppearanceData homeAppearanceData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;

			var atbatData = data.CurrentAtBatData;

			int i = 0;
			// Each lamp group is lit up to its count and the rest are switched off. For example,
			// BallCount 2 with three ball lamps turns on [0] and [1] and turns off [2]. A count
			// must not exceed its array's length.
			for( i = 0; i < atbatData.BallCount; i++ )
			{
				ballCount[ i ].SetActive( true );
			}
			for( ; i < ballCount.Length; i++ )
			{
				ballCount[ i ].SetActive( false );
			}

			for( i = 0; i < atbatData.StrikeCount; i++ )
			{
				strikeCount[ i ].SetActive( true );
			}
			for( ; i < strikeCount.Length; i++ )
			{
				strikeCount[ i ].SetActive( false );
			}


			for( i = 0; i < atbatData.OutCount; i++ )
			{
				outCount[ i ].SetActive( true );
			}
			for( ; i < outCount.Length; i++ )
			{
				outCount[ i ].SetActive( false );
			}

			int[] baseArray = atbatData.PreBaseSituation;
			// Only bases 1 to 3 are read from PreBaseSituation, and runners[0] is never touched. A
			// value of 0 or more switches that base's sprite to the on image.
			for( int baseIndex = 1; baseIndex < 4; baseIndex++ )
			{
				if( baseArray[ baseIndex ] >= 0 )
				{
					runners[ baseIndex ].GetComponent<UISprite>().spriteName = "UIparts_base_mini_on";
				}
				else
				{
					runners[ baseIndex ].GetComponent<UISprite>().spriteName = "UIparts_base_mini_off";
				}
			}

			// The label is built from InningNo + 1, so an InningNo of 0 is passed as 1.
			inningLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetInningString( atbatData.InningNo + 1, atbatData.TeamSide );


			GameObject visitorLump =  UnityExtention.FindChild( inningSide[ 0 ], "Lump", true );
			GameObject homeLump =  UnityExtention.FindChild( inningSide[ 1 ], "Lump", true );
			// Both side panels stay visible and only the Lump child moves. It sits on the visitor
			// panel in the top half of an inning and on the home panel otherwise.
			if( atbatData.InningSide == ConstBaseballCommon.InningSide.Top )
			{
				inningSide[ 0 ].SetActive( true );
				inningSide[ 1 ].SetActive( true );
				visitorLump.SetActive( true );
				homeLump.SetActive( false );
			}
			else
			{
				inningSide[ 0 ].SetActive( true );
				inningSide[ 1 ].SetActive( true );
				visitorLump.SetActive( false );
				homeLump.SetActive( true );
			}

	        string teamName = data.GetTeamData( ConstBaseballCommon.TeamSide.Visitor ).TeamName;
	        // Mathf.Min keeps Substring in range: a six-letter name shows its first four letters,
	        // while a three-letter name is shown whole.
	        teamNameLabel[ 0 ].text = teamName.Substring( 0, Mathf.Min( teamNameLength, teamName.Length ) );
	        teamName = data.GetTeamData( ConstBaseballCommon.TeamSide.Home ).TeamName;
	        teamNameLabel[ 1 ].text = teamName.Substring( 0, Mathf.Min( teamNameLength, teamName.Length ) );

			scoreLabel[ 0 ].text = atbatData.preScoreData[ 0 ].ToString();
			scoreLabel[ 1 ].text = atbatData.preScoreData[ 1 ].ToString();

			ballData.SetActive( false );

			// The count is today's pitches plus the at-bat's PitchCount minus one, clamped at 0.
			// For example, 40 earlier pitches and PitchCount 3 show 42, while DrawBallInformation
			// shows 43 for the same data.
			int ballSum = atbatData.pitcherTodayStatsData.getStats( BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP ) + atbatData.PitchCount-1;
			if( ballSum < 0 ) ballSum = 0;
			ballCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.PENNANT_PITCHING_COUNT ) + " " + ballSum.ToString();

			// inningSide[0] takes the visitor's colour and 64 logo, and inningSide[1] takes the
			// home team's. Only RGB is copied, so each overlay keeps its alpha.
			Color ColorImageKeyColor = visitorAppearanceData.UITeamColor;
			UISprite windowSpriteHome = UnityExtention.FindChild( inningSide[ 0 ], "Color_Overlay", true ).GetComponent<UISprite>();
			windowSpriteHome.color = new Color( ColorImageKeyColor.r, ColorImageKeyColor.g, ColorImageKeyColor.b, windowSpriteHome.color.a );
			UnityExtention.FindChild( inningSide[ 0 ], "Team_Logo", true ).GetComponent<UITexture>().material = visitorAppearanceData.TeamLogo64Material;


			ColorImageKeyColor = homeAppearanceData.UITeamColor;
			UISprite windowSpriteVistor = UnityExtention.FindChild( inningSide[ 1 ], "Color_Overlay", true ).GetComponent<UISprite>();
			windowSpriteVistor.color = new Color( ColorImageKeyColor.r, ColorImageKeyColor.g, ColorImageKeyColor.b, windowSpriteVistor.color.a );
			UnityExtention.FindChild( inningSide[ 1 ], "Team_Logo", true ).GetComponent<UITexture>().material = homeAppearanceData.TeamLogo64Material;
		}

		private void ResponseCatchBall( BaseballEventMessage message )
		{
			DrawBallInformation( message );
		}

		private void ResponseFieldingBeginOverview( BaseballEventMessage message )
		{
			// Stopping first means a repeated overview message restarts the two-second timer
			// instead of running a second hide timer.
			this.StopAllCoroutines();
			StartCoroutine( CoResponseFieldingBeginOverview( message ) );
		}

		private void DrawBallInformation( BaseballEventMessage message )
		{
			var data = message.data as BaseballSceneAtBatData;
			if( data == null ||
				ballData == null )
				return;

			ballData.SetActive( true );
			UILabel spped_label = UnityExtention.FindChild( ballData, "Label_Speed" , true ).GetComponent<UILabel>();
			UILabel ball_kind = UnityExtention.FindChild( ballData, "Label_Ballkind" , true ).GetComponent<UILabel>();

	        spped_label.text = Zentenix.Define.Player.PlayerDefines.GetDisplayedBallSpeed( data.BallSpeedKm ).ToString() + MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_BALL_SPEED_KMPH );
			// The pitch type from the at-bat data is shown only while the persistent
			// ModifiedBreakingBallType is Bound. Any other value is shown in its place.
			if( BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound )
			{
				ball_kind.text = MonoBehaviourSingleton<TextManager>.Instance.GetTypeOfPitch( data.BreakingBallType );
			}
			else
			{
				ball_kind.text = MonoBehaviourSingleton<TextManager>.Instance.GetTypeOfPitch( BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType );
			}

			
			int ballSum = data.pitcherTodayStatsData.getStats( BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP ) + data.PitchCount;
			ballCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.PENNANT_PITCHING_COUNT ) + " " + ballSum.ToString();
		}

		private IEnumerator CoResponseFieldingBeginOverview( BaseballEventMessage message )
		{
			yield return new WaitForSeconds( 2f );
			ballData.SetActive( false );
		}
	}
}
