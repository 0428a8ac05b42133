/*
 * Fills a large profile card for an original player. SetData and SetInfo write each capability
 * gauge, the card art, the name and the team name, and hide the rarity sprite. A single
 * PlayerDefines is created lazily and shared by every card through a static field. The
 * ChangeCardImage overloads swap the front sprite by name, by stocker index or by location, then
 * size it pixel-perfect and double its scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Zentenix;
using Zentenix.Define.OriginalPlayer;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class OriginalPlayerProfileCard : MonoBehaviourExtends
	{
		[Serializable]
		public class UIElements
		{
			public UISprite spriteCardFront;
			public UILabel labelName;
			public List<OriginalPlayerGaugeHelper> parameters;
			public UISprite spriteCost;
			public UISprite spriteRarity;
			public List<UISprite> spriteStars;

            public UISprite background;
            public UISprite teamLogo;
            public UILabel teamName;
		}
		public UIElements ui;

        /// <summary>
        /// Used by SetData and by the int overload of ChangeCardImage; SetInfo fills it only while
        /// it is still null.
        /// </summary>
        public OriginalPlayerItemHolder itemHolder;

        private static PlayerDefines playerDefines;

        // Use this for initialization
        void Start () {
		}
		
		void OnDestroy()
		{
        }

		public IEnumerator SetData( ProfileData data )
		{
            // Passes the card's own itemHolder field, so that field must be assigned beforehand or
            // by an earlier SetInfo call.
            this.SetInfo( data.playerInfoEx, itemHolder );
			yield return new WaitForEndOfFrame();
        }

        // カードに情報を反映させる
        public void SetInfo( OriginalPlayerInfoEx info, OriginalPlayerItemHolder itemHolder )
        {

            if( playerDefines == null )
            {
                playerDefines = new PlayerDefines();
            }
            if (this.itemHolder == null)
            {
                this.itemHolder = itemHolder;
            }

            // Gauges pair with capabilities by position: ui.parameters entry n gets
            // playerCapabilities[n], so the capability list needs at least as many entries as
            // there are gauges. Inside this method itemHolder names the parameter, not the field.
            int count = 0;
            foreach( var obj in ui.parameters )
            {
                PlayerInfoExtends.PlayerCapability info2 = info.playerCapabilities[ count ];
                obj.SetData( info2, Define.OriginalPlayer.PlayerType.GetTypeByPosition( info.opInfo.mainPosition ), itemHolder.prefabs.paramStocker );
                count++;
            }
            this.ChangeCardImage( CardImageHelper.GetOriginalPlayerImageName( info.opInfo.cardImageId, Define.OriginalPlayer.PlayerType.GetTypeByPosition( info.opInfo.mainPosition ), info.opInfo.thowingType, info.opInfo.battingType, CardImageHelper.ImageSizeType.BIG) );
            this.SetPlayerName( info.opInfo.familyName + " " + info.opInfo.firstName );

            ui.teamName.text = playerDefines.GetTeanNameAlphabet( TeamNo.PLAYER );
            NGUITools.SetActive( ui.spriteRarity.gameObject, false );
        }


		public void ChangeCardImage( string spriteName )
		{
			// A zero angle gives no rotation, so any earlier rotation is cleared. MakePixelPerfect
			// then sizes the sprite to its native pixels and the scale of 2 doubles it; for
			// example, a 100x140 sprite shows at 200x280.
			ui.spriteCardFront.transform.localRotation = Quaternion.AngleAxis( 0f, Vector3.zero );
			ui.spriteCardFront.spriteName = spriteName;
			ui.spriteCardFront.MakePixelPerfect();
			ui.spriteCardFront.transform.localScale = new Vector3( 2, 2, 2 );
		}

		public void ChangeCardImage( int index )
		{
			ui.spriteCardFront.transform.localRotation = Quaternion.AngleAxis( 0f, Vector3.zero );
            // Needs the itemHolder field. The index picks both the atlas and the sprite name,
            // while the string overload keeps the current atlas.
            var stocker = itemHolder.prefabs.originalPlayerImageStocker;
            var spriteLocation = stocker.GetSpriteLocation( index );
            ui.spriteCardFront.atlas = spriteLocation.Atlas;
            ui.spriteCardFront.spriteName = spriteLocation.SpriteName;
            ui.spriteCardFront.MakePixelPerfect();
            ui.spriteCardFront.transform.localScale = new Vector3( 2, 2, 2 );
        }
        public void ChangeCardImage( SpriteLocation sploc )
        {
            // This overload leaves the rotation as it is.
            ui.spriteCardFront.atlas = sploc.Atlas;
            ui.spriteCardFront.spriteName = sploc.SpriteName;
            ui.spriteCardFront.MakePixelPerfect();
            ui.spriteCardFront.transform.localScale = new Vector3( 2, 2, 2 );
        }
        public void SetPlayerName( string str )
        {
            ui.labelName.text = str;
        }
    }
}
