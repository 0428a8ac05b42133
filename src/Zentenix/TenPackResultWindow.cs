/*
 * Holds the result screen of a ten-pack opening. Its buttons set tenCardResultState by their
 * object name, and its helpers either set the message sprites or hide getObj, and can move the
 * background.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Scout;

namespace Zentenix
{
	public class TenPackResultWindow : MonoBehaviourExtends
	{
		public ScoutResultState tenCardResultState;

		public GameObject cardParent;
		
		public List< UISprite > resultMassage;
		public SpriteStocker scoutMessageStocker;
		
		public ScoutNextButtonsValue buttonsPrefab;

		public UIPlayTween tween;
		public GameObject getObj;
		
		public GameObject bgObject;
		
		public void OnDestroy()
		{
		}
		
		public void OnClickResultButton()
		{
			// Matching is by GameObject name, so a button with any other name leaves the state
			// unchanged.
			switch( UIButton.current.name )
			{
				case "Button_Detail":
					tenCardResultState = ScoutResultState.Detail;
					break;
				case "Button_Next":
					tenCardResultState = ScoutResultState.Next;
					break;
				case "Button_Skip":
					tenCardResultState = ScoutResultState.Skip;
					break;
			}
		}
		
		public void SetResultMassage( int type )
		{

			// Type 0 sets each message sprite to the stocker's location 0; any other type hides
			// getObj instead.
			if( type == 0 )
			{
				foreach( var r in resultMassage )
				{
					SpriteLocation.SetSprite( r, scoutMessageStocker.GetSpriteLocation( 0 ) );
				}
			}
			else
			{
				getObj.SetActive( false );
			}
		}
		
		public void UnderPotision()
		{
			bgObject.transform.localPosition = new Vector3( 0, -100, 0 );
		}
	}
}
