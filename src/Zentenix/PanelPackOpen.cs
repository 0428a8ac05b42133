/*
 * Displays a newly opened player card and reports through IsPressed when OK has been clicked.
 * SetPlayerInfo builds the big card, overrides some info fields and fills the card view. The card
 * is destroyed when OK is clicked or when this component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Zentenix
{
	public class PanelPackOpen : MonoBehaviourExtends
	{
		public UnityEngine.GameObject packOpen;
		public OriginalPlayerItemHolder itemHolder;
		public UIButton buttonOK;

		private bool _isPressed;
		private GameObject bigCard;

		void Start()
		{
			EventDelegate.Add(buttonOK.onClick, onButtonOKClick);
		}
		
		void OnDestroy()
		{
			EventDelegate.Remove(buttonOK.onClick, onButtonOKClick);
		    release();
		}

		public bool IsPressed { get { return _isPressed; } }

		private void onButtonOKClick()
		{
			_isPressed = true;
		    release();
        }

		public void SetPlayerInfo(OriginalPlayerInfoEx opInfoEx)
		{
            _isPressed = false;
            bigCard = packOpen.GetComponent<OnePackOpenValues>().SetPlayerCard(itemHolder.prefabs.BigCard);
			bigCard.GetComponent<ReversibleCard>().CardCamera = itemHolder.MainCamera;
			// Fixed values overwrite the incoming remaining, fatigue and first condition entry
			// before the card is drawn.
			opInfoEx.playerInfo.remaining = 50;
			opInfoEx.playerInfo.fatigue = 0;
			opInfoEx.playerInfo.currentConditions[0] = 4;
			opInfoEx.playerImageStocker = itemHolder.prefabs.originalPlayerImageStocker;
			BigCardValues script = bigCard.GetComponent<BigCardValues>();

            script.SetViewData(opInfoEx, opInfoEx.playerSpec, Zentenix.Define.BigCard.BigCardDispType.Full, false);
		}

        private void release()
        {
            // A destroyed Unity object compares equal to null, so a second call after OK skips the
            // destroy.
            if (bigCard != null)
            {
                DestroyImmediate(bigCard);
            }
        }
	}
}
