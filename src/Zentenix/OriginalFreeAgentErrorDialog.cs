/*
 * Single-button acknowledgement dialog: pressing Decide plays a click sound, waits for the
 * button's tween, then deactivates the dialog.
 */
using UnityEngine;
using System.Collections;
using Zentenix.Define;

namespace Zentenix
{
	public class OriginalFreeAgentErrorDialog : UIElement
	{
        public UIButtonCustom DecideButton;

        void Start()
        {
            EventDelegate.Add( this.DecideButton.onClick , this.OnDecide );
            AllowInput = true;
        }
        /// <summary>
        /// Deactivation waits for the button tween, so the press animation stays visible before the
        /// dialog disappears.
        /// </summary>
        IEnumerator PanelClose( GameObject obj )
        {
            yield return StartCoroutine( CoActionTween( obj ) );
            NGUITools.SetActive( this.gameObject, false );

            yield return new WaitForEndOfFrame();
        }
        void OnDecide()
        {
            SeHandler.Instance.Play( SystemSeID.Click );
            StartCoroutine( PanelClose( this.DecideButton.gameObject ) );
        }
    }
}
