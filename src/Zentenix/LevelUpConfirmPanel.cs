/*
 * Shows the level-up confirmation dialog, or its error variant, in answer to cues on the LevelUp
 * stream. Start registers for those cues and attaches a tween player that enables the panel when
 * it animates open. OnDestroy unregisters the receiver. Confirming posts a LevelUpEnd cue.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class LevelUpConfirmPanel : MonoBehaviourExtends
		, ICueReceiver<LevelUpCue>
	{
		public class TweenGroup
		{
			public const int OpenPanel = 3;
		}

		[Serializable]
		public class Widget
		{
			public UILabel FacilityName;
			public UILabel Time;
		}
        public Widget	widget;
		public GameObject ConfirmObj;
		public GameObject ErrorObj;

		private UIPlayTween		playTween;

		private void Start()
		{
			AddCueReceiver( Cue.Stream.LevelUp, this );
			playTween = gameObject.AddComponent<UIPlayTween>();
            playTween.tweenTarget = gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;
		}

        private void OnDestroy()
        {
            RemoveCueReceiver(this);
        }

		private Cue.CallBackTable<LevelUpCue> callBackTable = null;

		public void OnReceivedCue( LevelUpCue cue )
		{
			// The table that maps cue ids to handlers is built once, when the first cue arrives.
			if( callBackTable == null )
			{
				callBackTable = new Cue.CallBackTable<LevelUpCue>()
				{
					{ LevelUpCue.Id.LevelUpPanelOpen, OnReceivedCue_PanelOpen },
					{ LevelUpCue.Id.ConstructionError, OnReceivedCue_ErrorPanelOpen }
				};
			}
			callBackTable.Execute( cue );
		}

		public void OnReceivedCue_ErrorPanelOpen( LevelUpCue cue )
		{
			ConfirmObj.SetActive(false);
			ErrorObj.SetActive(true);
			SeHandler.Instance.Play(3);
			StartCoroutine( playTween.CoAnimationPlay( gameObject, TweenGroup.OpenPanel ) );
			// After showing the error, the panel asks for the hometown info to be fetched again.
			PostCue( new HomeTownCue( Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo ).With(true) );
		}

		public void OnReceivedCue_PanelOpen( LevelUpCue cue  )
		{
			ConfirmObj.SetActive(true);
			ErrorObj.SetActive(false);
			var param = ( LevelUpCue.FacilityParam )cue.parameter;
			// param.time is in seconds. Hours come from TotalHours so they do not wrap at a day:
			// for example, 90061 seconds shows as 25:01:01.
			TimeSpan time = new TimeSpan( 0, 0, param.time );
			widget.Time.text = ( ( int ) time.TotalHours ).ToString( "D2" ) + ":" + time.Minutes.ToString( "D2" ) + ":" + time.Seconds.ToString( "D2" );
            // 警告テキスト
            SetWildCard( TextWildCard.Name, GetText( cue.FacilityNames[param.type] ) );
            widget.FacilityName.text = GetText( TextId.HOMETOWN_LEVELUP_CONFIRM );
            SeHandler.Instance.Play(3);
            StartCoroutine( playTween.CoAnimationPlay( gameObject, TweenGroup.OpenPanel ) );
		}

		public void OnClickLevelUpOk()
		{
			SeHandler.Instance.Play(0);
			PostCue( new LevelUpCue( Cue.Category.UI, LevelUpCue.Id.LevelUpEnd ).With( true ) );
		}

		public void OnClickLevelUpCancel()
		{
			SeHandler.Instance.Play(1);
		}
	}
}
