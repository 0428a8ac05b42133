/*
 * Tells the player the active roster is at its maximum and offers two ways out: switching the side
 * panel to its record page, or cancelling. The message fills a wild card with ActivePlayerHaveMax
 * before fetching its text. Each button plays a sound and closes the dialog through PanelClose,
 * which waits for the pressed button's tween and then deactivates the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.Original;

namespace Zentenix
{
	public class OriginalDebutUpperErrorDialog : UIElement
	{
        public UILabel ErrorMsg;
        public UIButtonCustom RetireListButton;
        public UIButtonCustom CancelButton;
        public OriginalSidePanel SidePanel;

        void Start()
        {
            EventDelegate.Add( this.RetireListButton.onClick, this.OnRetireList );
            EventDelegate.Add( this.CancelButton.onClick, this.OnCancel );
            AllowInput = true;
        }
        /// <summary>
        /// The dialog stays active until the button tween finishes, so the press animation is
        /// visible before it disappears.
        /// </summary>
        IEnumerator PanelClose( GameObject obj )
        {
            yield return StartCoroutine( CoActionTween( obj ) );
            NGUITools.SetActive( this.gameObject, false );

            yield return new WaitForEndOfFrame();
        }

        void OnRetireList()
        {
            // The side panel switches immediately, while the dialog closes over the following
            // frames.
            SidePanel.SetActivePanel( OriginalSidePanel.PanelType.Record );
            StartCoroutine( PanelClose( this.RetireListButton.gameObject ) );
            SeHandler.Instance.Play( SystemSeID.Click );
        }

        void OnCancel()
        {
            SeHandler.Instance.Play( SystemSeID.Cancel );
            StartCoroutine( PanelClose( this.CancelButton.gameObject ) );
        }

        /// <summary>
        /// Call before showing the dialog, so the message carries the current roster limit.
        /// </summary>
        public void SetParameter()
        {
            SetWildCard( TextWildCard.OriginalActivePlayerMax, OriginalDefines.ActivePlayerHaveMax.ToString() );
            ErrorMsg.text = GetText( TextId.ORIGINAL_PLAYER_MAX_WC );
        }

    }
}
