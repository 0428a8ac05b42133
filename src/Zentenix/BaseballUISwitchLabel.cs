/*
 * Shows a player-switch banner for batter, pitcher, runner or fielder changes and hides all four
 * on TerminateUI. Instruction and Introduce messages share one handler, which acts only when the
 * current at-bat's SceneType is Switch. It activates the banner for its SwitchType, plays that
 * banner's UIPlayTween forward and then plays two switch sound effects. All banners start hidden
 * in OnStart.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballUISwitchLabel : BaseballUIMonoBehavior 
	{
		[SerializeField]
		private GameObject switchUIBatter;
		[SerializeField]
		private GameObject switchUIPitcher;
		[SerializeField]
		private GameObject switchUIRunner;
		[SerializeField]
		private GameObject switchUIFielder;

		/// <summary>待ち時間</summary>
		public static float waitSeconds = 0.5f;

		protected override void OnStart()
		{
			HideAdditionalInfoUI();

			messageResponse.Add( BaseballEventMessage.MessageType.Instruction, ResponseIntroduce );
			messageResponse.Add( BaseballEventMessage.MessageType.Introduce, ResponseIntroduce );
			messageResponse.Add( BaseballEventMessage.MessageType.TerminateUI, ResponseHideUI );
		}

		private void ResponseIntroduce( BaseballEventMessage message )
		{
			BaseballSceneData data = message.GetUserData<BaseballSceneData>();
			BaseballSceneAtBatData atbatData = data.CurrentAtBatData;
			switch( atbatData.SceneType )
			{
			case ConstBaseballScene.SceneType.Switch:
				introduceSwitchLabel( atbatData );
				break;
			}
		}

		private void ResponseHideUI( BaseballEventMessage message )
		{
			HideAdditionalInfoUI();
		}

		private void introduceSwitchLabel( BaseballSceneAtBatData atbatData )
		{
			// This repeats the scene-type check from ResponseIntroduce, so the method does nothing
			// when called for any other scene type.
			if( atbatData.SceneType != ConstBaseballScene.SceneType.Switch )
			{
				return;
			}

			if( atbatData.SwitchType == ConstBaseballScene.SwitchType.Pitcher )
			{
				switchUIPitcher.SetActive( true );
				switchUIPitcher.GetComponent<UIPlayTween>().Play( true );
			}
			else if( atbatData.SwitchType == ConstBaseballScene.SwitchType.Runner )
			{
				switchUIRunner.SetActive( true );
				switchUIRunner.GetComponent<UIPlayTween>().Play( true );
			}
			else if( atbatData.SwitchType == ConstBaseballScene.SwitchType.Batter )
			{
				switchUIBatter.SetActive( true );
				switchUIBatter.GetComponent<UIPlayTween>().Play( true );
			}
			else if( atbatData.SwitchType == ConstBaseballScene.SwitchType.Fielder )
			{
				switchUIFielder.SetActive( true );
				switchUIFielder.GetComponent<UIPlayTween>().Play( true );
			}

	        // Both sounds play even when SwitchType matches none of the four banners. A banner
	        // already shown stays active when another is shown, until TerminateUI hides them all.
	        BaseballSeUtility.PlayWithAisac( ConstPlaybackEngineSE.ID.st_switch_in );
		    BaseballSeUtility.PlayWithAisac( ConstPlaybackEngineSE.ID.st_switch_in_2 );
		}

		private void HideAdditionalInfoUI()
		{
			switchUIBatter.SetActive( false );
			switchUIPitcher.SetActive( false );
			switchUIRunner.SetActive( false );
			switchUIFielder.SetActive( false );
		}
	}
}
