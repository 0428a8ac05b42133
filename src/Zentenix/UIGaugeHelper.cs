/*
 * Draws one parameter gauge. SetGaugeValue fills a chosen bar from a value out of 1000.
 * ShowRankAndTitle shows the batter or pitcher title, the rank sprite for a capability total and,
 * when a value label exists, the total itself.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class UIGaugeHelper : MonoBehaviourExtends
	{
		public List<UISprite> gaugeList;
		public UILabel labelTitleBatter;
        public UILabel labelTitlePitcher;
		public UISprite spriteRank;
		public UILabel labelValue;

		public override void Awake() {
			base.Awake();
		}

		// Use this for initialization
		void Start()
		{
		}

		void OnDestroy()
		{
		}

		public void SetGaugeValue(int index, int value)
		{
			// The float cast keeps the fraction; for example, 250 gives a fill of 0.25. index must
			// fall within gaugeList.
			gaugeList[index].fillAmount = (float)value / 1000;
		}

		public void ShowRankAndTitle( int playerType, int CapabilitySum, SpriteStocker paramStocker )
		{
            int rank = CardDefines.GetBasicParamerterRank( CapabilitySum );
			
            // Both titles are hidden first so that at most one shows; a type that is neither
            // batter nor pitcher leaves both hidden.
            NGUITools.SetActive( labelTitleBatter.gameObject, false );
            NGUITools.SetActive( labelTitlePitcher.gameObject, false );

			if( playerType == Define.OriginalPlayer.PlayerType.BATTER)
			{
				NGUITools.SetActive( labelTitleBatter.gameObject, true );
			}
			else if( playerType == Define.OriginalPlayer.PlayerType.PITCHER)
			{
				NGUITools.SetActive( labelTitlePitcher.gameObject, true );
			}

			// The rank computed from the total is used directly as the sprite index in
			// paramStocker.
			setSprite( spriteRank, paramStocker.GetSpriteLocation(rank) );
            if (labelValue != null)
            {
                setValueLabel( CapabilitySum );
            }
        }

        private void setValueLabel( int value )
        {
            CardDefines.SetLabelValue( labelValue, value );
        }

		private void setSprite( UISprite sprite, SpriteLocation location )
		{
			sprite.atlas = location.Atlas;
			sprite.spriteName = location.SpriteName;
		}
	}
}
