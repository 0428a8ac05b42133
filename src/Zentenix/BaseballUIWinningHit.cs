/*
 * Plays the winning-hit banner and then advances the scene. A ShowWinningHit message activates
 * root, plays tween group 0, waits half of sayonaraHitWaitTime, then plays hide tween group 1 and
 * waits the other half. It then sends a BaseballNextSceneEventMessage with the message's at-bat
 * data on the Scene layer. For example, a wait time of 3 gives 1.5 seconds shown and 1.5 seconds
 * hiding.
 */
using UnityEngine;
using System.Collections;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballUIWinningHit : BaseballUIMonoBehavior 
	{
		private GameObject rootObject;

		protected override void OnStart()
		{
			messageResponse.Add( BaseballEventMessage.MessageType.ShowWinningHit, ResponseShowWinningHit );
			messageResponse.Add( BaseballEventMessage.MessageType.HideWinningHit, ResponseHideWinningHit );
			messageResponse.Add( BaseballEventMessage.MessageType.TerminateUI, ResponseHideWinningHit );
			messageResponse.Add( BaseballEventMessage.MessageType.SceneExit, ResponseHideWinningHit );

			rootObject = UnityExtention.FindChild( gameObject, "root", true );
			if( rootObject != null )
			{
				rootObject.SetActive( false );
			}
		}
	    private void ResponseShowWinningHit( BaseballEventMessage message )
		{
			// A repeated show restarts the sequence, so only the latest one sends the next-scene
			// message.
			this.StopAllCoroutines();
			StartCoroutine( CoResponseShowWinningHit( message ) );
		}

	    private IEnumerator CoResponseShowWinningHit( BaseballEventMessage message )
		{
			var atbatData = message.data as BaseballSceneAtBatData;
			if( rootObject != null )
			{
	            rootObject.SetActive( true );
			}

			UIPlayTween tween = GetComponent<UIPlayTween>();
			tween.tweenGroup = 0;
			tween.Play(true);
			yield return new WaitForSeconds( BaseballPlaybackEngine.Instance.fieldingParameter.userInterfaceData.sayonaraHitWaitTime * 0.5f );

			ResponseHideAnimation();

			yield return new WaitForSeconds( BaseballPlaybackEngine.Instance.fieldingParameter.userInterfaceData.sayonaraHitWaitTime * 0.5f );
			BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage( atbatData ) );
		}

		private void ResponseHideAnimation()
		{
			UIPlayTween tween = GetComponent<UIPlayTween>();
			tween.tweenGroup = 1;
			tween.Play( true);
		}

	    private void ResponseHideWinningHit( BaseballEventMessage message )
		{
			// The hide messages only deactivate root and leave a running show sequence going, so
			// its next-scene message is still sent.
			if( rootObject != null )
			{
				rootObject.SetActive( false );
			}
		}
	}
}
