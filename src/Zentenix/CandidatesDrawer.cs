/*
 * Shows one development candidate. SetData stores the candidate data and the item holder, then
 * fills the gauges, ability icons, mini card and scout-opinion label from them in one pass. Start
 * hooks the develop button and OnDestroy unhooks it. The develop click and the mini-card
 * double-click each post a UI cue carrying the stored player info, so SetData must have run before
 * either fires.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Zentenix;
using Zentenix.Define.OriginalPlayer;
using System.Collections;
using Zentenix.Define;

namespace Zentenix
{
	public class CandidatesDrawer : MonoBehaviourExtends
	{
		[Serializable]
		public class UIElements
		{
			public UIButton buttonDevelop;
			public UILabel labelExplain;
			public MiniCardDrawer minicard;
			public List<UIGaugeHelper> gauges;
			public List<UIAbilityHelper> abilities;
		}

		public UIElements ui;

		private CandidatesDrawerData _data;
		private OriginalPlayerItemHolder itemHolder;
		public CandidatesDrawerData data { get { return _data; } }

        public override void Awake() {
            base.Awake();
        }

        // Use this for initialization
        void Start () {
			EventDelegate.Add( ui.buttonDevelop.onClick, onButtonDevelopClick );
		}

		void OnDestroy()
		{
			EventDelegate.Remove( ui.buttonDevelop.onClick, onButtonDevelopClick );
        }

		public void onButtonDevelopClick()
		{
            // The confirm data carries the TYPE_DEVELOP tag and this candidate's extended info
            // into the ShowDevelopWindow cue.
            OriginalPlayerCue.PanelConfirm1Data dat = new OriginalPlayerCue.PanelConfirm1Data();
            dat.type = OriginalPlayerCue.PanelConfirm1Data.TYPE_DEVELOP;
            dat.opInfoEx = _data.playerInfoEx;
            this.PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowDevelopWindow ).With(dat) );
		}
        
		public void OnMiniCardDoubleClick()
		{
			this.PostCue( new OriginalPlayerCue( Cue.Category.UI, OriginalPlayerCue.Id.ShowBigCard ).With(_data.playerInfoEx) );
        }

		public IEnumerator SetData( CandidatesDrawerData data, OriginalPlayerItemHolder itemHolder )
		{
			// Both fields are set before updateParameters because it reads itemHolder's prefabs
			// and atlas and the data's player info.
			_data = data;
			this.itemHolder = itemHolder;
			updateParameters();

			// The coroutine finishes only at the end of the current frame, so a caller that yields
			// on it resumes after this frame has rendered.
			yield return new WaitForEndOfFrame();
        }

        private void updateParameters()
        {
            // The gauge type comes from the player's main position, so batters and pitchers get
            // different gauge sets from the same call.
            OriginalPlayerGaugeHelper.SetGaugeParameters( this.data.playerInfoEx, PlayerType.GetTypeByPosition( data.opInfo.mainPosition ), itemHolder.prefabs.paramStocker, ui.gauges );

            UIAbilityHelper.SetParameters( this.data.playerInfoEx, ui.abilities, itemHolder.prefabs.cardDefines, itemHolder.prefabs.paramStocker );

            this.ui.minicard.SetOriginalPlayerInfo( _data.opInfo, itemHolder.atlasOriginalPlayer );

            ui.labelExplain.text = OriginalPlayerDefines.GetScoutOpinion( _data.opInfo, false );
        }
    }
}
